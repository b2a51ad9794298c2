/*
 * Builds mirrored pairs of LED strip containers, one under the left root and one under the right
 * root, from the entries in Data.childDatas. Setting Data rebuilds everything through createLeds,
 * which makes a "Left"+k and a "Right"+k container for each entry and fills them through
 * createLedL and createLedR. The number k in those names is how Change and Delete later find the
 * matching container on the other side. The left builder negates the x position and both rotations
 * so the two sides mirror each other. Visibility and placement read LightFrameELEGroup.current,
 * which must exist and hold at least one child entry.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class LightLed1ELEGroup : ElementGroup
{
    /// <summary>
    /// Set by Awake, so it holds the most recently awakened instance; other code reaches the group
    /// through it.
    /// </summary>
    public static LightLed1ELEGroup current;

    protected LightLed1ELEGroupData m_Data;

    public GameObject containerPre;

    [HideInInspector]
    public Transform left;
    [HideInInspector]
    public Transform right;

    private LightLed1ELE currentLed;
    private LightLed1ELEData currentELEData;

    /// <summary>
    /// Holds one HUD button per container, keyed by the container transform. The ContainsKey checks
    /// in the builders stop a rebuilt container from getting a second HUD.
    /// </summary>
    protected Dictionary<Transform, GameObject> Led1Hud = new Dictionary<Transform, GameObject>();


    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    /// <summary>
    /// The setter stores the value both here and on the base, then rebuilds every LED. Assigning
    /// the same object again still triggers a full rebuild.
    /// </summary>
    public LightLed1ELEGroupData Data
    {
        get { return m_Data; }
        set
        {
            m_Data = value;
            base.Data = value;
            createLeds();
        }
    }

    public void Change(bool isShowLed)
    {
        Data.isShowLed = isShowLed;
        Change();
    }

    /// <summary>
    /// Each side is shown only when the LED flag and the frame's side flag are both true.
    /// </summary>
    public override void Change()
    {
        left.gameObject.SetActive((Data.isShowLed && LightFrameELEGroup.current.Data.isShowSide));
        right.gameObject.SetActive(Data.isShowLed && LightFrameELEGroup.current.Data.isShowSide);
        base.Change();
    }

    /// <summary>
    /// Writes the edited values into the picked LED's data, then rebuilds that LED's container and
    /// its mirror. For a parent named "Left3", Substring(4) gives "3", so "Right3" is looked up;
    /// for "Right3", Substring(5) gives "3", so "Left3" is looked up.
    /// </summary>
    public void Change(LightLed1ELE lightLed, int count, float ledWidth, float posX, float posY, float posZ,
        float hRotation, float vRotation, float eulerAngleX, Color color)

    {

        lightLed.Data.Count = count;
        lightLed.Data.ledWidth = ledWidth;
        lightLed.Data.Position = new Vector3(posX, posY, posZ);
        lightLed.Data.hRotation = hRotation;
        lightLed.Data.vRotation = vRotation;
        lightLed.Data.EulerAngles = new Vector3(eulerAngleX, 0, 0);
        lightLed.Data.Color = color;

        // Keeping the picked LED in currentLed makes the builder skip it during cleanup and reuse
        // it as the first LED, so it is not replaced.
        currentLed = lightLed;

        // index is the LED's sibling position. It is used to pick the LED at the same position in
        // the mirror container, so both containers must keep their children in matching order.
        int index = 0;
        for (int i = 0; i < lightLed.transform.parent.childCount; i++)
        {
            if (lightLed.transform.parent.GetChild(i) == lightLed.transform)
            {
                index = i;
            }
        }
        // With ledWidth 4, start is (-2,0,0) and end is (2,0,0): a strip centred on the container
        // origin.
        Vector3 start = new Vector3(-currentLed.Data.ledWidth / 2f, 0, 0);
        Vector3 end = new Vector3(currentLed.Data.ledWidth / 2f, 0, 0);
        if (lightLed.transform.parent.name.Substring(0, 1) == "L")
        {
            createLedL(currentLed.Data, lightLed.transform.parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
            Transform right = this.right.transform.Find("Right" + lightLed.transform.parent.name.Substring(4));
            // The mirror LED at the same index becomes currentLed so it survives the rebuild of
            // its own container. Count and colour still come from the edited LED.
            currentLed = right.GetChild(index).GetComponent<LightLed1ELE>();
            createLedR(currentLed.Data, right, lightLed.Data.Count, start, end, lightLed.Data.Color);
        }

        else if (lightLed.transform.parent.name.Substring(0, 1) == "R")
        {
            createLedR(currentLed.Data, lightLed.transform.parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
            Transform left = this.left.transform.Find("Left" + lightLed.transform.parent.name.Substring(5));
            currentLed = left.GetChild(index).GetComponent<LightLed1ELE>();
            createLedL(currentLed.Data, left, lightLed.Data.Count, start, end, lightLed.Data.Color);

        }
        // Reset so that later builds, such as createLeds, do not reuse a stale LED as their first
        // element.
        currentLed = null;

        Change();
    }

    /// <summary>
    /// Removes every LED on both sides and destroys all HUDs. It then rebuilds one container pair
    /// per childDatas entry in list order, so k equals the entry's list index. Finally, containers
    /// that ended up with no children are destroyed; an entry with Count 0 is an example.
    /// </summary>
    private void createLeds()
    {
        LightLed1ELE[] children1 =  left.GetComponentsInChildren<LightLed1ELE>(true);
        
        foreach (var child in children1)
        {

            RemoveElement(child);
        }
        LightLed1ELE[] children2 = right.GetComponentsInChildren<LightLed1ELE>(true);

        foreach (var child in children2)
        {

            RemoveElement(child);
        }
        // The HUDs are destroyed and the map cleared so that the builders attach fresh HUDs to the
        // new containers.
        foreach (var item in Led1Hud) Destroy(item.Value);
        Led1Hud.Clear();
        int k = 0;
        foreach (var D in Data.childDatas)
        {
            Transform containerL = GetContainer();
            containerL.name = "Left" + k;
            containerL.SetParent(left);
            createLedL(D, containerL, D.Count, new Vector3(-D.ledWidth / 2f, 0, 0), new Vector3(D.ledWidth / 2f, 0, 0), D.Color);

            Transform containerR = GetContainer();
            containerR.name = "Right" + k;
            containerR.SetParent(right);
            createLedR(D, containerR, D.Count, new Vector3(-D.ledWidth / 2f, 0, 0), new Vector3(D.ledWidth / 2f, 0, 0), D.Color);
            k++;
        }

        // Unity's Destroy takes effect at the end of the frame, so these containers still count as
        // children for the rest of this frame.
        foreach (Transform child in left.transform)
        {
            if (child.childCount == 0)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        foreach (Transform child in right.transform)
        {
            if (child.childCount == 0)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }
    /// <summary>
    /// Every LED created here shares the single data object currentELEData. When data is null, the
    /// previous currentELEData is kept and no LEDs are made, but the container is still aligned and
    /// placed from that earlier data. When currentLed is set, slot 0 reuses it and the remaining
    /// count-1 LEDs come from ElementManager.
    /// </summary>
    private void createLedL(LightLed1ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {


        if (data != null)
        {
            currentELEData = data;
        }

        // Existing LEDs other than currentLed are removed first, so a rebuild replaces the
        // container's contents rather than adding to them.
        LightLed1ELE[] children = container.GetComponentsInChildren<LightLed1ELE>();

        foreach (var child in children)
        {
            if (child == currentLed)
            {
                continue;
            }
            RemoveElement(child);
        }

        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightLed1ELE lightLed;
                if (i == 0 && currentLed != null)
                {
                    lightLed = currentLed;
                }
                else
                {
                    lightLed = ElementManager.Get<LightLed1ELE>(data.Id, currentELEData.Model);
                }
                lightLed.transform.SetParent(container.transform);
                lightLed.Data = currentELEData;
                lightLed.SetColor(color);

                AddElement(lightLed);
            }
        }

        if (!Led1Hud.ContainsKey(container))
        {
            var hud = HudManager.instance.GetHud(container, "Led灯");
            hud.name = "Led1Hud";
            hud.transform.localPosition = hud.transform.localPosition + new Vector3(0, 2f, 0);
            UIEventListener.Get(hud).onClick = changeLed;
            Led1Hud.Add(container, hud);
        }
        // Needs the AlignTool that GetContainer adds. The same EulerAngles are given as both start
        // and end angle, together with the caller's start and end points.
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);


        // Mirrors the right side by negating the y and z angles; for example, hRotation 15 becomes
        // -15 here.
        container.localEulerAngles = new Vector3(0, -currentELEData.hRotation, -currentELEData.vRotation);

        left.gameObject.SetActive((Data.isShowLed && LightFrameELEGroup.current.Data.isShowSide));

        var position = container.localPosition;
        position.z = currentELEData.Position.z;
        // x is negated for the left side: Position.x 5 becomes local x -5.
        position.x = -currentELEData.Position.x;
        position.y = currentELEData.Position.y;
        container.localPosition = position;
        // Called on every build, so the roots follow the frame's current placement.
        SetPosition();
    }
    /// <summary>
    /// Same steps as createLedL, but it uses the stored x and rotations unchanged and toggles the
    /// right root.
    /// </summary>
    private void createLedR(LightLed1ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {

        if (data != null)
        {
            currentELEData = data;
        }
        LightLed1ELE[] children = container.GetComponentsInChildren<LightLed1ELE>();

        foreach (var child in children)
        {
            if (child == currentLed)
            {
                continue;
            }
            RemoveElement(child);
        }

        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightLed1ELE lightLed;
                if (i == 0 && currentLed != null)
                {
                    lightLed = currentLed;
                }
                else
                {
                    lightLed = ElementManager.Get<LightLed1ELE>(data.Id, currentELEData.Model);
                }
                lightLed.transform.SetParent(container.transform);
                lightLed.Data = currentELEData;
                lightLed.SetColor(color);

                AddElement(lightLed);
            }
        }

        if (!Led1Hud.ContainsKey(container))
        {
            var hud = HudManager.instance.GetHud(container, "Led灯");
            hud.name = "Led1Hud";
            hud.transform.localPosition = hud.transform.localPosition + new Vector3(0, 2f, 0);
            UIEventListener.Get(hud).onClick = changeLed;
            Led1Hud.Add(container, hud);
        }

        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, currentELEData.vRotation);

        right.gameObject.SetActive(Data.isShowLed && LightFrameELEGroup.current.Data.isShowSide);

        var position = container.localPosition;
        position.z = currentELEData.Position.z;
        position.x = currentELEData.Position.x;
        position.y = currentELEData.Position.y;
        container.localPosition = position;
        SetPosition();
    }

    /// <summary>
    /// Places each root at the frame's matching root position, raised by the first frame child's
    /// Scale.y minus 0.6; a Scale.y of 3 puts it 2.4 up. The left root takes that child's y angle
    /// and the right root takes its negative. childDatas[0] must exist.
    /// </summary>
    public void SetPosition()
    {
        left.transform.localPosition = LightFrameELEGroup.current.left.localPosition + new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 0.6f,  0);
        right.transform.localPosition = LightFrameELEGroup.current.right.localPosition + new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 0.6f, 0);
        left.transform.localEulerAngles = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].EulerAngles.y);
        right.transform.localEulerAngles = new Vector3(0, -LightFrameELEGroup.current.Data.childDatas[0].EulerAngles.y);

    }

    /// <summary>
    /// Does nothing when cantremove is set. Otherwise it removes the data entry, then the LEDs and
    /// HUDs of both the LED's own container and its mirror. The containers themselves stay. Because
    /// nothing is rebuilt, container names keep their old numbers while later childDatas entries
    /// shift down, until the next createLeds renames them.
    /// </summary>
    public void Delete(LightLed1ELE lightLed)
    {
        if (lightLed.Data.cantremove)
        {
            return;
        }
        Data.childDatas.Remove(lightLed.Data);
        int k;
        if (lightLed.transform.parent.name.Substring(0, 1) == "L")
        {
            k = int.Parse(lightLed.transform.parent.name.Substring(4));
            // The mirror container is found by sibling position k, not by name, which relies on
            // the name numbers matching sibling order.
            LightLed1ELE[] rightChilds = this.right.GetChild(k).GetComponentsInChildren<LightLed1ELE>();
            if (Led1Hud.ContainsKey(this.right.transform.GetChild(k).transform))
            {
                var hud = Led1Hud[this.right.transform.GetChild(k).transform];
                Led1Hud.Remove(this.right.transform.GetChild(k).transform);
                UnityEngine.Object.Destroy(hud.gameObject);
            }
            foreach (var child in rightChilds)
            {
                RemoveElement(child);
            }
        }

        else
        {
            k = int.Parse(lightLed.transform.parent.name.Substring(5));

            LightLed1ELE[] leftChilds = this.left.GetChild(k).GetComponentsInChildren<LightLed1ELE>();
            if (Led1Hud.ContainsKey(this.left.transform.GetChild(k).transform))
            {
                var hud = Led1Hud[this.left.transform.GetChild(k).transform];
                Led1Hud.Remove(this.left.transform.GetChild(k).transform);
                UnityEngine.Object.Destroy(hud.gameObject);
            }
            foreach (var child in leftChilds)
            {
                RemoveElement(child);
            }
        }

        // The own container's LEDs are gathered here; the same parent transform is then used to
        // find and remove its HUD.
        LightLed1ELE[] children = lightLed.transform.parent.GetComponentsInChildren<LightLed1ELE>();
        if (Led1Hud.ContainsKey(lightLed.transform.parent))
        {
            var hud = Led1Hud[lightLed.transform.parent];
            Led1Hud.Remove(lightLed.transform.parent);
            UnityEngine.Object.Destroy(hud.gameObject);
        }
        foreach (var child in children)
        {
            RemoveElement(child);
        }
    }

    /// <summary>
    /// Copies every field except Position, placing the copy 2 units lower (y 5 becomes 3). The copy
    /// is appended to childDatas, and the full rebuild adds a new container pair at the end.
    /// </summary>
    public void CopyDown(LightLed1ELE lightLed)
    {
        LightLed1ELEData oldData = lightLed.Data;
        var position = oldData.Position;
        position.y = position.y - 2f;
        LightLed1ELEData newData = new LightLed1ELEData(oldData.Id, oldData.Name,
            oldData.Model, oldData.Count, oldData.Scale, position, oldData.EulerAngles, oldData.Color,
            oldData.MapPath, oldData.Panel, oldData.ledWidth, oldData.hRotation, oldData.vRotation);
        Data.childDatas.Add(newData);
        currentLed = null;
        createLeds();
    }

    public void CopyUp(LightLed1ELE lightLed)
    {
        LightLed1ELEData oldData = lightLed.Data;
        var position = oldData.Position;
        position.y = position.y + 2f;
        LightLed1ELEData newData = new LightLed1ELEData(oldData.Id, oldData.Name,
            oldData.Model, oldData.Count, oldData.Scale, position, oldData.EulerAngles, oldData.Color,
            oldData.MapPath, oldData.Panel, oldData.ledWidth, oldData.hRotation, oldData.vRotation);
        Data.childDatas.Add(newData);
        currentLed = null;
        createLeds();
    }

    public void CopyRight(LightLed1ELE lightLed)
    {
        LightLed1ELEData oldData = lightLed.Data;
        var position = oldData.Position;
        // With x 1 and width 4, the new x is 7. The old strip spans -1..3 and the new one spans
        // 5..9, leaving a gap of 2.
        position.x = position.x + lightLed.Data.ledWidth + 2f;
        LightLed1ELEData newData = new LightLed1ELEData(oldData.Id, oldData.Name,
            oldData.Model, oldData.Count, oldData.Scale, position, oldData.EulerAngles, oldData.Color,
            oldData.MapPath, oldData.Panel, oldData.ledWidth, oldData.hRotation, oldData.vRotation);
        Data.childDatas.Add(newData);
        currentLed = null;
        createLeds();
    }

    public void CopyLeft(LightLed1ELE lightLed)
    {
        LightLed1ELEData oldData = lightLed.Data;
        var position = oldData.Position;
        // With x 1 and width 4, the new x is -5, so the new strip spans -7..-3 and the gap to the
        // old strip is again 2.
        position.x = position.x - lightLed.Data.ledWidth - 2f;
        LightLed1ELEData newData = new LightLed1ELEData(oldData.Id, oldData.Name,
            oldData.Model, oldData.Count, oldData.Scale, position, oldData.EulerAngles, oldData.Color,
            oldData.MapPath, oldData.Panel, oldData.ledWidth, oldData.hRotation, oldData.vRotation);
        Data.childDatas.Add(newData);
        currentLed = null;
        createLeds();
    }

    /// <summary>
    /// The container is created under the group's own transform and reparented by the caller. The
    /// AlignTool added here is required by both builders.
    /// </summary>
    private Transform GetContainer()
    {
        GameObject container = Instantiate(containerPre, transform);

        container.transform.localPosition = Vector3.zero;
        container.transform.localScale = Vector3.one;
        container.AddComponent<AlignTool>();

        return container.transform;
    }

    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        // An LED's parent is its container and the container's parent is the left or right root,
        // so the key becomes that root's name.
        targetKey = (target.transform.parent.parent).name;
    }

    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);
        // Cleared so no side stays marked as targeted after deselection.
        targetKey = string.Empty;
    }

    /// <summary>
    /// Flips the flag and applies it to both sides. It then gives every HUD button a cyan default
    /// colour with alpha 0.4 when hidden and 0.7 when shown, so the button reflects the current
    /// state.
    /// </summary>
    public void changeLed(GameObject btn)//btn没有用到，调用的时候要注意
    {
        Data.isShowLed = !Data.isShowLed;
        Change(Data.isShowLed);
        if (!Data.isShowLed)
        {
            foreach (var Hud in Led1Hud)
            {
                Hud.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);

            }
        }
        else
        {
            foreach (var Hud in Led1Hud)
            {
                Hud.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);

            }
        }
    }

}
