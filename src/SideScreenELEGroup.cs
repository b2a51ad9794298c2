/*
 * Builds and edits side screens as mirrored pairs. Every SideScreenELEData in Data.childDatas gets
 * one element under left, with x position and y/z rotation negated, and one under right, with the
 * values as stored. Pairs are matched by sibling index: the element at index i under Left belongs
 * with the one at index i under Right, and moving, copying and deleting rely on both parents
 * keeping the same order. Setting Data rebuilds everything. Each element gets a HUD button kept in
 * SideScreenHud, and clicking any of them toggles both sides and dims or brightens every button.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideScreenELEGroup : ElementGroup
{
    /// <summary>
    /// Set in Awake to the most recent instance; the stage group reaches this group through it to
    /// raise the screens when the stage changes.
    /// </summary>
    public static SideScreenELEGroup current;

    protected SideScreenELEGroupData m_Data;
    public GameObject left;
    public GameObject right;

    /// <summary>
    /// One HUD button per element, so the left and right elements of a pair each have their own;
    /// entries are destroyed and removed when their element is deleted or the whole set is rebuilt.
    /// </summary>
    protected Dictionary<SideScreenELE, GameObject> SideScreenHud = new Dictionary<SideScreenELE, GameObject>();

    protected override void Awake()
    {
        current = this;    
        base.Awake();
    }
    /// <summary>
    /// Setting this stores the data both here and in the base group, then rebuilds all screens from
    /// childDatas, so assigning it replaces whatever was shown.
    /// </summary>
    public SideScreenELEGroupData Data
    {
        set
        {
            m_Data = value;
            base.Data = value;
            createScreens();
        }
        get
        {
            return m_Data;
        }
    }
    /// <summary>
    /// Shows or hides both sides together according to isShowSide before running the base change.
    /// </summary>
    public override void Change()
    {
        left.SetActive(Data.isShowSide);
        right.SetActive(Data.isShowSide);
        base.Change();
    }
    public void Change(bool isShowSide)
    {
        Data.isShowSide = isShowSide;
        Change();
    }
    /// <summary>
    /// Stores the texture path in the element's data so a later rebuild keeps it, then applies it
    /// to the given element.
    /// </summary>
    public void Change(SideScreenELE sideScreen, string texturePath)
    {
        sideScreen.Data.MapPath = texturePath;
        sideScreen.SetMap(texturePath);

        Change();
    }
    /// <summary>
    /// Moves a screen and its mirror. Position and angle are taken in right-side terms: the Right
    /// element uses them as given, and the Left element gets x, y rotation and z rotation negated.
    /// For example, position (2,1,0) puts the right screen at x=2 and the left one at x=-2.
    /// </summary>
    public void Change(SideScreenELE sideScreenELE, Vector3 position, Vector3 angle, Vector3 scale)
    {
        sideScreenELE.Data.Scale = scale;
        sideScreenELE.Data.EulerAngles = angle;
        sideScreenELE.Data.Position = position;
        // Finds the element's sibling index, which is also the index of its mirror under the other
        // parent.
        int index = 0;
        for (int i = 0; i < sideScreenELE.transform.parent.childCount; i++)
        {
            if (sideScreenELE.transform.parent.GetChild(i) == sideScreenELE.transform)
            {
                index = i;
            }
        }
        
        // The parent is matched by its exact name, so parents must be named Left and Right for the
        // transforms to be applied; the data above is updated either way.
        if (sideScreenELE.transform.parent.name == "Left")
        {
            sideScreenELE.transform.localPosition = new Vector3(-sideScreenELE.Data.Position.x, sideScreenELE.Data.Position.y, sideScreenELE.Data.Position.z);
            sideScreenELE.transform.localEulerAngles = new Vector3(0, -sideScreenELE.Data.EulerAngles.y, -sideScreenELE.Data.EulerAngles.z);
            sideScreenELE.transform.localScale = scale;
            right.transform.GetChild(index).localPosition = new Vector3(sideScreenELE.Data.Position.x, sideScreenELE.Data.Position.y, sideScreenELE.Data.Position.z);
            right.transform.GetChild(index).localEulerAngles = new Vector3(0, sideScreenELE.Data.EulerAngles.y, sideScreenELE.Data.EulerAngles.z);
            right.transform.GetChild(index).localScale = scale;
        }
        else if (sideScreenELE.transform.parent.name == "Right")
        {
            sideScreenELE.transform.localPosition = new Vector3(sideScreenELE.Data.Position.x, sideScreenELE.Data.Position.y, sideScreenELE.Data.Position.z);
            sideScreenELE.transform.localEulerAngles = new Vector3(0, sideScreenELE.Data.EulerAngles.y, sideScreenELE.Data.EulerAngles.z);
            sideScreenELE.transform.localScale = scale;
            left.transform.GetChild(index).localPosition = new Vector3(-sideScreenELE.Data.Position.x, sideScreenELE.Data.Position.y, sideScreenELE.Data.Position.z);
            left.transform.GetChild(index).localEulerAngles = new Vector3(0, -sideScreenELE.Data.EulerAngles.y, -sideScreenELE.Data.EulerAngles.z);
            left.transform.GetChild(index).localScale = scale;
        }
        Change();
    }
    /// <summary>
    /// Removes a screen, its mirror and both HUD buttons; an element whose data is marked
    /// cantremove is left alone and keeps its entry in childDatas.
    /// </summary>
    public void Delete(SideScreenELE sideScreenELE)
    {
        if (sideScreenELE.Data.cantremove) return;
        Data.childDatas.Remove(sideScreenELE.Data);
        int index = 0;
        for (int i = 0; i < sideScreenELE.transform.parent.childCount; i++)
        {
            if(sideScreenELE == sideScreenELE.transform.parent.GetChild(i).GetComponent<SideScreenELE>())
            {
                index = i;
            }
        }
        // Only the first letter of the parent name decides the side, and any parent whose name
        // does not start with L is handled as the right side.
        if (sideScreenELE.transform.parent.name.Substring(0, 1) == "L")
        {
            // Collects the mirror at the same index, together with any SideScreenELE nested under
            // it, so that all of them can be removed.
            SideScreenELE[] childs = right.transform.GetChild(index).GetComponentsInChildren<SideScreenELE>();

            if (SideScreenHud.ContainsKey(right.transform.GetChild(index).GetComponent<SideScreenELE>()))
            {
                GameObject hud = SideScreenHud[right.transform.GetChild(index).GetComponent<SideScreenELE>()];
                SideScreenHud.Remove(right.transform.GetChild(index).GetComponent<SideScreenELE>());
                Destroy(hud.gameObject);
            }

            foreach (SideScreenELE child in childs)
            {
                RemoveElement(child);
            }
        }
        else
        {
            SideScreenELE[] childs = left.transform.GetChild(index).GetComponentsInChildren<SideScreenELE>();

            if (SideScreenHud.ContainsKey(left.transform.GetChild(index).GetComponent<SideScreenELE>()))
            {
                GameObject hud = SideScreenHud[left.transform.GetChild(index).GetComponent<SideScreenELE>()];
                SideScreenHud.Remove(left.transform.GetChild(index).GetComponent<SideScreenELE>());
                Destroy(hud.gameObject);
            }

            foreach (SideScreenELE child in childs)
            {
                RemoveElement(child);
            }
        }
        if (SideScreenHud.ContainsKey(sideScreenELE))
        {
            GameObject hud = SideScreenHud[sideScreenELE];
            SideScreenHud.Remove(sideScreenELE);
            Destroy(hud.gameObject);
        }
        RemoveElement(sideScreenELE);
    }
    /// <summary>
    /// Adds a copy beside the given screen, offset on x by 0.5 plus the screen's x scale. With x=2
    /// and Scale.x=3 the copy sits at x=5.5 on the right and -5.5 on the left. The copy is appended
    /// and created on both sides at once, so it takes the same new last index under Left and Right.
    /// </summary>
    public void CopyLeft(SideScreenELE sideScreenELE)
    {
        SideScreenELEData cloneData = sideScreenELE.Data;
        Vector3 vector3 = cloneData.Position;
        vector3.x += 0.5f + sideScreenELE.Data.Scale.x;
        SideScreenELEData item = new SideScreenELEData(cloneData.Id, cloneData.Name, cloneData.Model, cloneData.Count, cloneData.Scale, vector3, cloneData.EulerAngles, cloneData.Color, cloneData.Panel, cloneData.MapPath);
        Data.childDatas.Add(item);
        createScreenL(item);
        createScreenR(item);
    }
    /// <summary>
    /// Same as CopyLeft, but the offset is subtracted from x, so the copy lands on the opposite
    /// side of the original along x.
    /// </summary>
    public void CopyRight(SideScreenELE sideScreenELE)
    {
        SideScreenELEData cloneData = sideScreenELE.Data;
        Vector3 vector3 = cloneData.Position;
        vector3.x -= 0.5f + sideScreenELE.Data.Scale.x;
        SideScreenELEData item = new SideScreenELEData(cloneData.Id, cloneData.Name, cloneData.Model, cloneData.Count, cloneData.Scale, vector3, cloneData.EulerAngles, cloneData.Color, cloneData.Panel, cloneData.MapPath);
        Data.childDatas.Add(item);
        createScreenL(item);
        createScreenR(item);
    }
    /// <summary>
    /// Offsets the copy upward by 0.5 plus the y scale; y is not mirrored, so both new elements
    /// move up by the same amount.
    /// </summary>
    public void CopyUp(SideScreenELE sideScreenELE)
    {
        SideScreenELEData cloneData = sideScreenELE.Data;
        Vector3 vector3 = cloneData.Position;
        vector3.y += 0.5f + sideScreenELE.Data.Scale.y;
        SideScreenELEData item = new SideScreenELEData(cloneData.Id, cloneData.Name, cloneData.Model, cloneData.Count, cloneData.Scale, vector3, cloneData.EulerAngles, cloneData.Color, cloneData.Panel, cloneData.MapPath);
        Data.childDatas.Add(item);
        createScreenL(item);
        createScreenR(item);
    }
    /// <summary>
    /// Offsets the copy downward by 0.5 plus the y scale, on both sides alike.
    /// </summary>
    public void CopyDown(SideScreenELE sideScreenELE)
    {
        SideScreenELEData cloneData = sideScreenELE.Data;
        Vector3 vector3 = cloneData.Position;
        vector3.y -= 0.5f + sideScreenELE.Data.Scale.y;
        SideScreenELEData item = new SideScreenELEData(cloneData.Id, cloneData.Name, cloneData.Model, cloneData.Count, cloneData.Scale, vector3,cloneData.EulerAngles, cloneData.Color,cloneData.Panel, cloneData.MapPath);
        Data.childDatas.Add(item);
        createScreenL(item);
        createScreenR(item);
    }
    /// <summary>
    /// Removes every existing screen, inactive ones included, before creating a left and a right
    /// element for each data entry, so the pair order under both parents follows childDatas.
    /// </summary>
    void createScreens()
    {
        SideScreenELE[] oldLEle = left.GetComponentsInChildren<SideScreenELE>(true);
        foreach (SideScreenELE screenELE in oldLEle)
        {
            RemoveElement(screenELE);
        }
        SideScreenELE[] oldREle = right.GetComponentsInChildren<SideScreenELE>(true);
        foreach (SideScreenELE screenELE in oldREle)
        {
            RemoveElement(screenELE);
        }
        // The dictionary is cleared after its buttons are destroyed, so the ContainsKey check in
        // createScreenL and createScreenR gives every rebuilt element a fresh HUD.
        foreach (var item in SideScreenHud) Destroy(item.Value);
        SideScreenHud.Clear();

        foreach (SideScreenELEData data in Data.childDatas)
        {
            createScreenL(data);
            createScreenR(data);
        }
    }

    /// <summary>
    /// Creates the left element with x position and y/z rotation negated to mirror the right one,
    /// registers it with the group, and gives it a HUD button whose click toggles side-screen
    /// visibility.
    /// </summary>
    void createScreenL(SideScreenELEData data)
    {
        SideScreenELE screenELE = ElementManager.Get<SideScreenELE>(data.Id, data.Model);
        screenELE.transform.SetParent(left.transform);
        screenELE.Data = data;
        screenELE.transform.localPosition = new Vector3(-data.Position.x, data.Position.y, data.Position.z);
        screenELE.transform.localEulerAngles = new Vector3(0, -data.EulerAngles.y, -data.EulerAngles.z);
        AddElement(screenELE);
        // Lifts both parents to the top of the stage, taken as the first stage entry's Scale.y
        // plus Position.y (1.2 + 0.5 gives 1.7); this needs StageElEGroup.current to hold at least
        // one stage entry.
        SetPosition(StageElEGroup.current.Data.childDatas[0].Scale.y + StageElEGroup.current.Data.childDatas[0].Position.y);
        Transform hud = screenELE.hudTran;
        if (!SideScreenHud.ContainsKey(screenELE))
        {
            GameObject hudObj = HudManager.instance.GetHud(hud, "侧屏");
            hudObj.name = "SideScreenHud";
            UIEventListener.Get(hudObj).onClick = changeSideScreen;
            SideScreenHud.Add(screenELE, hudObj);
        }
    }
    /// <summary>
    /// Right-side counterpart of createScreenL; it uses the data's position and rotation as stored.
    /// </summary>
    void createScreenR(SideScreenELEData data)
    {
        SideScreenELE screenELE = ElementManager.Get<SideScreenELE>(data.Id, data.Model);
        screenELE.transform.SetParent(right.transform);
        screenELE.Data = data;
        screenELE.transform.localPosition = new Vector3(data.Position.x, data.Position.y, data.Position.z);
        screenELE.transform.localEulerAngles = new Vector3(0, data.EulerAngles.y, data.EulerAngles.z);
        AddElement(screenELE);
        SetPosition(StageElEGroup.current.Data.childDatas[0].Scale.y + StageElEGroup.current.Data.childDatas[0].Position.y);
        Transform hud = screenELE.hudTran;
        if (!SideScreenHud.ContainsKey(screenELE))
        {
            GameObject hudObj = HudManager.instance.GetHud(hud, "侧屏");
            hudObj.name = "SideScreenHud";
            UIEventListener.Get(hudObj).onClick = changeSideScreen;
            SideScreenHud.Add(screenELE, hudObj);
        }
    }
    /// <summary>
    /// Both parents get the same height, with x and z reset to zero, so any offset on those axes
    /// comes only from each child's local position.
    /// </summary>
    public void SetPosition(float posY)
    {
        left.transform.localPosition = new Vector3(0, posY, 0);
        right.transform.localPosition = new Vector3(0, posY, 0);
    }
    /// <summary>
    /// Toggles visibility of both sides and sets the default colour of every HUD button to cyan, at
    /// alpha 0.4 when hidden or 0.7 when shown.
    /// </summary>
    public void changeSideScreen(GameObject btn)
    {
        Data.isShowSide = !Data.isShowSide;
        Change(Data.isShowSide);
        if (Data.isShowSide == false)
        {
            foreach (KeyValuePair<SideScreenELE, GameObject> kv in SideScreenHud)
            {
                UIButton button = kv.Value.GetComponent<UIButton>();
                button.defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (KeyValuePair<SideScreenELE, GameObject> kv in SideScreenHud)
            {
                UIButton button = kv.Value.GetComponent<UIButton>();
                button.defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
}
