/*
 * Builds and edits speaker stacks as mirrored pairs of containers. For the i-th SoundELEData it
 * instantiates a container named Left{i} under left and one named Right{i} under right, fills each
 * with Count SoundELE elements stacked 0.375 apart, and places the left container with x position
 * and y/z rotation negated. Containers are paired by the number in their names, which Change and
 * Delete read back with Substring, so the naming in createSounds has to stay in step with those
 * parsers. Edits rebuild one pair and copies rebuild all of them; currentSound lets a rebuild keep
 * the element being edited instead of replacing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundELEGroup : ElementGroup
{
    /// <summary>
    /// Set in Awake to the most recent instance.
    /// </summary>
    public static SoundELEGroup current;
    protected SoundELEGroupData m_Data;
    /// <summary>
    /// Prefab cloned by GetContainer for every Left and Right container.
    /// </summary>
    public GameObject containerPre;

    /// <summary>
    /// Element that a rebuild reuses as the first item of its container instead of removing it; it
    /// is null outside Change.
    /// </summary>
    SoundELE currentSound;
    /// <summary>
    /// Last non-null data passed to createSoundL or createSoundR; it supplies the container
    /// transform and the data given to each new element.
    /// </summary>
    SoundELEData currentELEData;
    public Transform left;
    public Transform right;

    /// <summary>
    /// Keyed by container rather than by element, so a stack of several speakers shares one HUD
    /// button.
    /// </summary>
    protected Dictionary<Transform, GameObject> SoundHud = new Dictionary<Transform, GameObject>();

    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    public SoundELEGroupData Data
    {
        set
        {
            m_Data = value;
            base.Data = value;
            createSounds();
        }
        get
        {
            return m_Data;
        }
    }

    public override void Change()
    {
        left.gameObject.SetActive(Data.isShowSound);
        right.gameObject.SetActive(Data.isShowSound);
        base.Change();
    }
    public void Change(bool isShowSound)
    {
        Data.isShowSound = isShowSound;
        Change();
    }
    /// <summary>
    /// Changes a speaker's stack size and transform, then rebuilds both containers of its pair. The
    /// edited element is kept as the first item of its own container, and on the other side the
    /// element at the same sibling index is kept. Both rebuilds use the new Count, so going from 2
    /// to 4 adds two elements to each container.
    /// </summary>
    public void Change(SoundELE sound, int count, Vector3 position, Vector3 rotation, Vector3 scale)
    {
        sound.Data.Count = count;
        sound.Data.Position = position;
        sound.Data.EulerAngles = rotation;
        sound.Data.Scale = scale;
        currentSound = sound;
        int index = 0;
        for (int i = 0; i < sound.transform.parent.childCount; i++)
        {
            if (sound.transform.parent.GetChild(i) == sound.transform)
            {
                index = i;
            }
        }
        // Left containers are named Left{i}, so Substring(4) yields i and the mirror is found as
        // Right{i}; the other branch strips the five letters of Right.
        if(sound.transform.parent.name.Substring(0,1) == "L")
        {
            createSoundL(currentSound.Data, sound.transform.parent, currentSound.Data.Count);
            Transform container = right.Find("Right" + sound.transform.parent.name.Substring(4));
            currentSound = container.GetChild(index).GetComponent<SoundELE>();
            createSoundR(currentSound.Data, container, currentSound.Data.Count);
        }
         else if(sound.transform.parent.name.Substring(0, 1) == "R")
        {
            createSoundR(currentSound.Data, sound.transform.parent, currentSound.Data.Count);
            Transform container = left.transform.Find("Left" + sound.transform.parent.name.Substring(5));
            currentSound = container.GetChild(index).GetComponent<SoundELE>();
            createSoundL(currentSound.Data, container, currentSound.Data.Count);
        }
        
        // Cleared so that later rebuilds stop reusing this element.
        currentSound = null;
        Change();
    }
    /// <summary>
    /// Removes a sound entry: its data, the mirror container's elements and HUD, then its own
    /// container's HUD and elements. The container index comes from the parent's name, and the
    /// mirror is picked by child position under the other root, which assumes containers there sit
    /// in the same order as their numbers.
    /// </summary>
    public void Delete(SoundELE soundELE)
    {
        if (soundELE.Data.cantremove) return;

        Data.childDatas.Remove(soundELE.Data);

        int cindex;
        if (soundELE.transform.parent.name.Substring(0, 1) == "L")
        {
            cindex = int.Parse(soundELE.transform.parent.name.Substring(4));
            SoundELE[] childs = right.GetChild(cindex).GetComponentsInChildren<SoundELE>();
            if (SoundHud.ContainsKey(right.GetChild(cindex)))
            {
                GameObject hud = SoundHud[right.GetChild(cindex)];
                SoundHud.Remove(right.GetChild(cindex));
                Destroy(hud.gameObject);
            }
            foreach (SoundELE child in childs)
            {
                RemoveElement(child);
            }
        }
        else
        {
            cindex = int.Parse(soundELE.transform.parent.name.Substring(5));
            SoundELE[] childs = left.GetChild(cindex).GetComponentsInChildren<SoundELE>();
            if (SoundHud.ContainsKey(left.GetChild(cindex)))
            {
                GameObject hud = SoundHud[left.GetChild(cindex)];
                SoundHud.Remove(left.GetChild(cindex));
                Destroy(hud.gameObject);
            }
            foreach (SoundELE child in childs)
            {
                RemoveElement(child);
            }
        }
        if (SoundHud.ContainsKey(soundELE.transform.parent))
        {
            GameObject hud = SoundHud[soundELE.transform.parent];
            SoundHud.Remove(soundELE.transform.parent);
            Destroy(hud.gameObject);
        }
        
        SoundELE[] soundELEs = soundELE.transform.parent.GetComponentsInChildren<SoundELE>();
        foreach (SoundELE child in soundELEs)
        {
            RemoveElement(child);
        }
    }
    /// <summary>
    /// Adds a copy moved by -1.5 on z and rebuilds every container, which renumbers all of them by
    /// their place in childDatas.
    /// </summary>
    public void CopyF(SoundELE soundELE)
    {
        SoundELEData cloneData = soundELE.Data;
        Vector3 vector3 = cloneData.Position;
        vector3.z -= 1.5f;
        SoundELEData item = new SoundELEData(cloneData.Id, cloneData.Name, cloneData.Model, cloneData.Count, cloneData.Scale, vector3, cloneData.EulerAngles, cloneData.Color, cloneData.MapPath, cloneData.Panel);
        Data.childDatas.Add(item);
        currentSound = null;
        createSounds();
    }

    /// <summary>
    /// Same as CopyF, but the copy is moved by +4 on z.
    /// </summary>
    public void CopyB(SoundELE soundELE)
    {
        SoundELEData cloneData = soundELE.Data;
        Vector3 vector3 = cloneData.Position;
        vector3.z += 4f;
        SoundELEData item = new SoundELEData(cloneData.Id, cloneData.Name, cloneData.Model, cloneData.Count, cloneData.Scale, vector3, cloneData.EulerAngles, cloneData.Color, cloneData.MapPath, cloneData.Panel);
        Data.childDatas.Add(item);
        currentSound = null;
        createSounds();
    }
    /// <summary>
    /// Removes all elements, inactive ones included, and all HUDs, then creates a fresh
    /// Left{i}/Right{i} container pair for each entry in childDatas order.
    /// </summary>
    void createSounds() {
        SoundELE[] oldLEle = left.GetComponentsInChildren<SoundELE>(true);
        foreach (SoundELE soundELE in oldLEle)
        {
            RemoveElement(soundELE);
        }
        SoundELE[] oldREle = right.GetComponentsInChildren<SoundELE>(true);
        foreach (SoundELE soundELE in oldREle)
        {
            RemoveElement(soundELE);
        }
        foreach (var item in SoundHud) Destroy(item.Value);
        SoundHud.Clear();
        int i = 0;
        foreach (SoundELEData data in Data.childDatas)
        {
            Transform transformL = GetContainer();
            transformL.name = "Left" + i;
            transformL.SetParent(left);
            createSoundL(data, transformL, data.Count);
            Transform transformR = GetContainer();
            transformR.name = "Right" + i;
            transformR.SetParent(right);
            createSoundR(data, transformR, data.Count);
            i++;
        }
        // Containers left with no children are destroyed; Unity defers Destroy to the end of the
        // frame, so the loop still walks the full child list.
        foreach(Transform child in left.transform)
        {
            if(child.childCount == 0)
            {
                Destroy(child.gameObject);
            }
        }
        foreach (Transform child in right.transform)
        {
            if (child.childCount == 0)
            {
                Destroy(child.gameObject);
            }
        }
    }
    /// <summary>
    /// Fills one left container with count elements stacked upward 0.375 apart (count 3 gives y 0,
    /// 0.375 and 0.75). Any element it already held is removed, except currentSound, which becomes
    /// the first element. Each element gets local scale (1,1,-1) and zero rotation; the container
    /// then takes the data's scale, its rotation with y and z negated, and its position with x
    /// negated.
    /// </summary>
    void createSoundL(SoundELEData data, Transform container, int count)
    {
        if(data != null)
             currentELEData = data;
        SoundELE[] currentChild = container.GetComponentsInChildren<SoundELE>();
        foreach (SoundELE soundELE in currentChild)
        {
            if (soundELE == currentSound) continue;
            RemoveElement(soundELE);
        }
        for (int i = 0; i < count; )
        {
            if (data != null)
            {
                SoundELE soundELE;
                // Only index 0 may reuse currentSound, so the element being edited stays at the
                // bottom of the stack.
                if (i == 0 && currentSound != null)
                {
                    soundELE = currentSound;
                }
                else
                {
                    soundELE = ElementManager.Get<SoundELE>(data.Id, data.Model);
                }

                soundELE.transform.SetParent(container);
                soundELE.transform.localScale = new Vector3(1,1,-1);
                soundELE.transform.localEulerAngles = new Vector3(0, 0, 0);
                soundELE.transform.localPosition = new Vector3(0, 0.375f * i, 0);
                soundELE.Data = currentELEData;
                AddElement(soundELE);
                i++;
            }
        }
        // A container keeps its HUD across rebuilds of its contents; a new button is made only the
        // first time, raised 2 units above where GetHud places it.
        if (!SoundHud.ContainsKey(container))
        {
            GameObject hud = HudManager.instance.GetHud(container, "音响");
            hud.name = "SoundHud";
            hud.transform.localPosition += new Vector3(0, 2f, 0);
            UIEventListener.Get(hud).onClick = changeSound;
            SoundHud.Add(container, hud);
        }

        container.localEulerAngles = new Vector3(0, -currentELEData.EulerAngles.y, -currentELEData.EulerAngles.z);
        container.localScale = data.Scale;
        Vector3 position = container.localPosition;
        position.z = currentELEData.Position.z;
        position.x = -currentELEData.Position.x;
        position.y = currentELEData.Position.y;
        container.localPosition = position;
    }
    /// <summary>
    /// Right-side counterpart of createSoundL; it uses position and rotation as stored, and its HUD
    /// is named ASoundHud.
    /// </summary>
    void createSoundR(SoundELEData data, Transform container, int count)
    {
        if (data != null)
            currentELEData = data;
        SoundELE[] currentChild = container.GetComponentsInChildren<SoundELE>();
        foreach (SoundELE soundELE in currentChild)
        {
            if (soundELE == currentSound) continue;
            RemoveElement(soundELE);
        }
        for (int i = 0; i < count; )
        {
            if (data != null)
            {
                SoundELE soundELE;
                if (i == 0 && currentSound != null)
                {
                    soundELE = currentSound;
                }
                else
                {
                    soundELE = ElementManager.Get<SoundELE>(data.Id, data.Model);
                }

                soundELE.transform.SetParent(container);
                soundELE.transform.localScale = new Vector3(1, 1, -1);
                soundELE.transform.localEulerAngles = new Vector3(0, 0, 0);
                soundELE.transform.localPosition = new Vector3(0, 0.375f * i, 0);
                soundELE.Data = currentELEData;
                AddElement(soundELE);
                i++;
            }
        }
        if (!SoundHud.ContainsKey(container))
        {
            GameObject hud = HudManager.instance.GetHud(container, "音响");
            hud.name = "ASoundHud";
            hud.transform.localPosition += new Vector3(0, 2f, 0);
            UIEventListener.Get(hud).onClick = changeSound;
            SoundHud.Add(container, hud);
        }

        container.localEulerAngles = new Vector3(0, currentELEData.EulerAngles.y, currentELEData.EulerAngles.z);
        container.localScale = data.Scale;
        Vector3 position = container.localPosition;
        position.z = currentELEData.Position.z;
        position.x = currentELEData.Position.x;
        position.y = currentELEData.Position.y;
        container.localPosition = position;
    }
    /// <summary>
    /// Instantiates an empty container under this group at the origin with unit scale; callers
    /// rename and reparent it.
    /// </summary>
    private Transform GetContainer()
    {
        GameObject go = Instantiate(containerPre, transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.transform;
    }
    /// <summary>
    /// A selected speaker's parent is its container and that container's parent is the left or
    /// right root, so the root's name becomes the target key.
    /// </summary>
    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        targetKey = target.transform.parent.parent.name;
    }
    /// <summary>
    /// Clears the key set in ChildSelected.
    /// </summary>
    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);
        targetKey = string.Empty;
    }

    /// <summary>
    /// Toggles both sides and sets every HUD button's default colour to cyan, at alpha 0.4 when
    /// hidden or 0.7 when shown.
    /// </summary>
    public void changeSound(GameObject btn)
    {
        Data.isShowSound = !Data.isShowSound;
        Change(Data.isShowSound);
        if (Data.isShowSound == false)
        {
            foreach (KeyValuePair<Transform, GameObject> kv in SoundHud)
            {
                UIButton button = kv.Value.GetComponent<UIButton>();
                button.defaultColor = new Color(0, 1, 1, 0.4f);

            }
        }
        else
        {
            foreach (KeyValuePair<Transform, GameObject> kv in SoundHud)
            {
                UIButton button = kv.Value.GetComponent<UIButton>();
                button.defaultColor = new Color(0, 1, 1, 0.7f);

            }
        }
        }
}
