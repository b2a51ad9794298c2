/*
 * Builds and keeps up to date the LED strip containers for this group. Each child record with
 * isMiddle true gets a mirrored pair of containers under left and right; every other record gets
 * one container under middle. Assigning Data rebuilds everything through createLeds.
 * Change(LightLed2ELE, ...) edits one record and rebuilds only its container or mirrored pair, and
 * the Copy methods append a shifted clone and rebuild everything. The currentLed field carries the
 * edited element into the create helpers so that it is kept and reused. Visibility and placement
 * also read LightFrameELEGroup.current, so that group must exist first.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
public class LightLed2ELEGroup : ElementGroup
{
    /// <summary>
    /// Assigned on every Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static LightLed2ELEGroup current;

    protected LightLed2ELEGroupData m_Data;
    /// <summary>
    /// Prefab that GetContainer instantiates for each strip container.
    /// </summary>
    public GameObject containerPre;
    /// <summary>
    /// Parent for left mirror containers named "Left&lt;n&gt;"; right holds the matching
    /// "Right&lt;n&gt;" and middle holds the unmirrored containers.
    /// </summary>
    public Transform left;
    public Transform right;
    public Transform middle;

    /// <summary>
    /// Set only inside Change(LightLed2ELE, ...). The create helpers skip it when clearing a
    /// container and reuse it as the first element. It is reset to null afterwards.
    /// </summary>
    private LightLed2ELE currentLed;
    /// <summary>
    /// Last non-null record passed to a create helper. Layout steps read it, so a call with null
    /// data positions the container from the previous record.
    /// </summary>
    private LightLed2ELEData currentELEData;
    /// <summary>
    /// One HUD button per container. The ContainsKey checks in the create helpers rely on this map
    /// so that rebuilding a container does not add a second button.
    /// </summary>
    protected Dictionary<Transform, GameObject> Led2Hud = new Dictionary<Transform, GameObject>();

    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    public LightLed2ELEGroupData Data
    {
        get
        {
            return m_Data;
        }

        set
        {
            // Stored both here and in the base class, then every container is rebuilt; assigning
            // the same object again still triggers a full rebuild.
            m_Data = value;
            base.Data = value;
            createLeds();
        }
    }

    public void ChangeM(bool isShowM)
    {
        Data.isShowM = isShowM;
        Change();
    }

    public void ChangeSide(bool isShowSide)
    {
        Data.isShowSide = isShowSide;
        Change();
    }

    public override void Change()
    {
        // A parent is shown only when its own flag and the frame group's isShowFront are both
        // true; left and right share isShowSide.
        middle.gameObject.SetActive(Data.isShowM && LightFrameELEGroup.current.Data.isShowFront);
        left.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront); 
        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront); 
        base.Change();
    }

    /// <summary>
    /// Writes the new values into the element's shared data record, then rebuilds that element's
    /// container, plus the mirror container for side records.
    /// </summary>
    public void Change(LightLed2ELE lightLed,int count, float ledWidth, float posX, float posY, float posZ, float hRotation, float vRotation, float eulerAngleX, Color color)
    {
        lightLed.Data.Count = count;
        lightLed.Data.ledWidth = ledWidth;
        lightLed.Data.Position = new Vector3(posX, posY, posZ);
        lightLed.Data.hRotation = hRotation;
        lightLed.Data.vRotation = vRotation;
        lightLed.Data.EulerAngles = new Vector3(eulerAngleX, 0, 0);
        lightLed.Data.Color = color;
        currentLed = lightLed;

        // Finds the element's position among its siblings; that slot is used to pick the
        // corresponding element in the mirror container.
        int index = 0;
        for (int i = 0; i < lightLed.transform.parent.childCount; i++)
        {
            if (lightLed.transform.parent.GetChild(i) == lightLed.transform)
            {
                index = i;
            }
        }

        // The strip spans symmetrically about the container origin; for example, ledWidth 4 gives
        // start -2 and end 2 on x.
        Vector3 start = new Vector3(-currentLed.Data.ledWidth / 2f, 0, 0);
        Vector3 end = new Vector3(currentLed.Data.ledWidth / 2f, 0, 0);
        if (lightLed.Data.isMiddle == true)
        {
            // Side containers are told apart by the first letter of the parent's name, "Left<n>"
            // or "Right<n>".
            if (lightLed.transform.parent.name.Substring(0, 1) == "L")
            {
                createLedL(currentLed.Data, lightLed.transform.parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
                // Substring(4) drops "Left", so "Left3" leads to the container "Right3".
                Transform right1 = right.transform.Find("Right" + lightLed.transform.parent.name.Substring(4));
                // The mirror element in the same slot becomes currentLed so it survives the
                // rebuild. createLeds gave both sides the same record, so it already carries the
                // new values.
                currentLed = right1.GetChild(index).GetComponent<LightLed2ELE>();
                createLedR(currentLed.Data, right1, lightLed.Data.Count, start, end, lightLed.Data.Color);

            }
            else if (lightLed.transform.parent.name.Substring(0, 1) == "R")
            {
                createLedR(currentLed.Data, lightLed.transform.parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
                // Substring(5) drops "Right", so "Right3" leads to "Left3".
                Transform left1 = left.transform.Find("Left" + lightLed.transform.parent.name.Substring(5));
                currentLed = left1.GetChild(index).GetComponent<LightLed2ELE>();
                createLedL(currentLed.Data, left1, lightLed.Data.Count, start, end, lightLed.Data.Color);
            }
        }
        else
        {
            createLed(currentLed.Data, lightLed.transform.parent, currentLed.Data.Count, start, end, currentLed.Data.Color);
        }

        // Cleared so that later create calls, such as those from createLeds, do not keep a stale
        // element.
        currentLed = null;
        Change();
    }

    /// <summary>
    /// Removes every element under the three parents (inactive ones included) and destroys all
    /// HUDs. It then rebuilds containers from Data.childDatas in list order.
    /// </summary>
    private void createLeds()
    {
        LightLed2ELE[] middleLeds = middle.GetComponentsInChildren<LightLed2ELE>(true);
        foreach (LightLed2ELE element in middleLeds)
        {
            RemoveElement(element);
        }
        LightLed2ELE[] leftLeds = left.GetComponentsInChildren<LightLed2ELE>(true);
        foreach (LightLed2ELE element in leftLeds)
        {
            RemoveElement(element);
        }
        LightLed2ELE[] rightLeds = right.GetComponentsInChildren<LightLed2ELE>(true);
        foreach (LightLed2ELE element in rightLeds)
        {
            RemoveElement(element);
        }
        foreach (var item in Led2Hud) Destroy(item.Value);
        Led2Hud.Clear();
        // Only mirrored records advance count; for records [middle, side, side] the two side
        // records get Left0/Right0 and Left1/Right1.
        int count = 0;
        foreach (LightLed2ELEData childData in Data.childDatas)
        {
            if (childData.isMiddle == true)
            {
                Transform trans1 = GetContainer();
                trans1.name = "Left" + count;
                trans1.SetParent(left);
                createLedL(childData, trans1, childData.Count, new Vector3(-childData.ledWidth / 2f, 0, 0), new Vector3(childData.ledWidth / 2f, 0, 0), childData.Color);
                Transform trans2 = GetContainer();
                trans2.name = "Right" + count;
                trans2.SetParent(right);
                createLedR(childData, trans2, childData.Count, new Vector3(-childData.ledWidth / 2f, 0, 0), new Vector3(childData.ledWidth / 2f, 0, 0), childData.Color);
                count++;
            }
            else
            {
                Transform trans = GetContainer();
                trans.SetParent(middle);
                createLed(childData, trans, childData.Count, new Vector3(-childData.ledWidth / 2f, 0, 0), new Vector3(childData.ledWidth / 2f, 0, 0), childData.Color);
            }

        }

        // Containers left with no child objects are destroyed, for example one built for a record
        // with Count 0. Unity defers Destroy to the end of the frame, so iterating the transform
        // meanwhile is allowed.
        foreach (Transform child in left.transform)
        {
            if (child.childCount == 0)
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
        foreach (Transform child in middle.transform)
        {
            if (child.childCount == 0)
            {
                Destroy(child.gameObject);
            }
        }
    }
    /// <summary>
    /// Rebuilds one middle container: clears its elements, fills it with count elements, adds a HUD
    /// if needed, then applies angle, rotation and position from the record.
    /// </summary>
    private void createLed(LightLed2ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {

        // With null data the loop below creates nothing and the layout uses the previous
        // currentELEData.
        if (data != null)
        {
            currentELEData = data;
        }
        // Without the includeInactive argument, only active elements are found and removed.
        LightLed2ELE[] elements = container.GetComponentsInChildren<LightLed2ELE>();
        foreach (LightLed2ELE element in elements)
        {
            if (element == currentLed)
                continue;
            RemoveElement(element);
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightLed2ELE element;
                // Slot 0 reuses the kept element when one is set; every other slot gets a new
                // element from ElementManager by the record's Id and Model.
                if (i == 0 && currentLed != null)
                    element = currentLed;
                else
                    element = ElementManager.Get<LightLed2ELE>(data.Id, data.Model);
                element.transform.SetParent(container.transform);
                // All elements in the strip point at the same record, so editing one element's
                // Data edits the whole strip.
                element.Data = currentELEData;
                element.SetColor(color);
                AddElement(element);
            }
        }

        // The HUD is created once per container. Its click toggles isShowM through changeLed,
        // while side containers toggle isShowSide through changLedS.
        if (!Led2Hud.ContainsKey(container))
        {
            GameObject go = HudManager.instance.GetHud(container, "Led灯");
            go.name = "Led2Hud";
            // Lifts the button 2 units above where HudManager placed it.
            go.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(go).onClick = changeLed;
            Led2Hud.Add(container, go);
        }
        // The AlignTool added in GetContainer gets the record's EulerAngles as both start and end
        // angle before Realign is called with the span.
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        container.name = "Middle";
        // Y rotation follows hRotation and Z rotation is the negated vRotation.
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, -currentELEData.vRotation);
        middle.gameObject.SetActive(Data.isShowM && LightFrameELEGroup.current.Data.isShowFront);
        Vector3 temppos = container.localPosition;
        temppos.z = currentELEData.Position.z;
        temppos.x = currentELEData.Position.x;
        temppos.y = currentELEData.Position.y;
        container.localPosition = temppos;
        // Re-anchors all three parents after every container, because their placement follows the
        // frame group's current size.
        SetPosition();
    }
    /// <summary>
    /// Same steps as createLed, but mirrored for the left side. A record with Position.x 5 and
    /// hRotation 30 ends up at x -5 with Y rotation -30, while the Z rotation stays -vRotation.
    /// </summary>
    private void createLedL(LightLed2ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        LightLed2ELE[] elements = container.GetComponentsInChildren<LightLed2ELE>();
        foreach (LightLed2ELE element in elements)
        {
            if (element == currentLed)
                continue;
            RemoveElement(element);
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightLed2ELE element;
                if (i == 0 && currentLed != null)
                    element = currentLed;
                else
                    element = ElementManager.Get<LightLed2ELE>(data.Id, data.Model);
                element.transform.SetParent(container.transform);
                element.Data = currentELEData;
                element.SetColor(color);
                AddElement(element);
            }
        }

        if (!Led2Hud.ContainsKey(container))
        {
            GameObject go = HudManager.instance.GetHud(container, "Led灯");
            go.name = "LedHud";
            go.transform.localPosition += new Vector3(0, 2, 0);
            // Left and right HUDs share changLedS, so either one toggles both sides.
            UIEventListener.Get(go).onClick = changLedS;
            Led2Hud.Add(container, go);
        }
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        container.localEulerAngles = new Vector3(0, -currentELEData.hRotation, -currentELEData.vRotation);
        left.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront);
        Vector3 temppos = container.localPosition;
        temppos.z = currentELEData.Position.z;
        temppos.x = -currentELEData.Position.x;
        temppos.y = currentELEData.Position.y;
        container.localPosition = temppos;
        SetPosition();
    }
    /// <summary>
    /// Same steps for the right side. It uses Position.x and hRotation unchanged, and its Z
    /// rotation is +vRotation, the reverse of the left side.
    /// </summary>
    private void createLedR(LightLed2ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        LightLed2ELE[] elements = container.GetComponentsInChildren<LightLed2ELE>();
        foreach (LightLed2ELE element in elements)
        {
            if (element == currentLed)
                continue;
            RemoveElement(element);
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightLed2ELE element;
                if (i == 0 && currentLed != null)
                    element = currentLed;
                else
                    element = ElementManager.Get<LightLed2ELE>(data.Id, data.Model);
                element.transform.SetParent(container.transform);
                element.Data = currentELEData;
                element.SetColor(color);
                AddElement(element);
            }
        }

        if (!Led2Hud.ContainsKey(container))
        {
            GameObject go = HudManager.instance.GetHud(container, "Led灯");
            go.name = "LedHud";
            go.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(go).onClick = changLedS;
            Led2Hud.Add(container, go);
        }
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        // The sign of vRotation here is the opposite of createLedL's.
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, currentELEData.vRotation);
        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront);
        Vector3 temppos = container.localPosition;
        temppos.z = currentELEData.Position.z;
        temppos.x = currentELEData.Position.x;
        temppos.y = currentELEData.Position.y;
        container.localPosition = temppos;
        SetPosition();
    }

    /// <summary>
    /// Places all three parents at one offset derived from the frame group. Scale.y 3 and frontPosZ
    /// 2 give (0, 2.4, -1.3). The frame group's childDatas must have at least one entry.
    /// </summary>
    public void SetPosition()
    {
        middle.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 0.6f, -LightFrameELEGroup.current.Data.frontPosZ + 0.7f);
        left.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 0.6f, -LightFrameELEGroup.current.Data.frontPosZ + 0.7f);
        right.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 0.6f, -LightFrameELEGroup.current.Data.frontPosZ + 0.7f);
    }

    /// <summary>
    /// Records flagged cantremove are left alone. Otherwise the record leaves Data, and the
    /// container's HUD and active elements are removed; the empty container itself stays until the
    /// next createLeds.
    /// </summary>
    public void DeleteMiddle(LightLed2ELE lightLed)
    {
        if (lightLed.Data.cantremove)
        {
            return;
        }
        Data.childDatas.Remove(lightLed.Data);
        LightLed2ELE[] elements = lightLed.transform.parent.GetComponentsInChildren<LightLed2ELE>();
        if (Led2Hud.ContainsKey(lightLed.transform.parent))
        {
            GameObject go = Led2Hud[lightLed.transform.parent];
            Led2Hud.Remove(lightLed.transform.parent);
            Destroy(go.gameObject);
        }
        foreach (LightLed2ELE element in elements)
        {
            RemoveElement(element);
        }
    }
    /// <summary>
    /// A side record is shared by both mirror containers, so it is removed from Data once. Then the
    /// mirror container and the element's own container are each cleared of their HUD and elements.
    /// </summary>
    public void DeleteSide(LightLed2ELE lightLed)
    {
        if (lightLed.Data.cantremove)
        {
            return;
        }

        Data.childDatas.Remove(lightLed.Data);

        int index;

        if (lightLed.transform.parent.name.Substring(0, 1) == "L")
        {
            // The numeric suffix is parsed from the name, for example "Left2" gives 2. It is then
            // used as a child position under right, so the child order must match the numbering
            // createLeds gave.
            index = int.Parse(lightLed.transform.parent.name.Substring(4));
            LightLed2ELE[] mirrorElements = right.GetChild(index).GetComponentsInChildren<LightLed2ELE>();
            if (Led2Hud.ContainsKey(right.transform.GetChild(index).transform))
            {
                GameObject go = Led2Hud[right.transform.GetChild(index).transform];
                Led2Hud.Remove(right.transform.GetChild(index).transform);
                Destroy(go.gameObject);
            }
            foreach (LightLed2ELE element in mirrorElements)
            {
                RemoveElement(element);
            }

        }
        else
        {
            // Substring(5) drops "Right" before parsing.
            index = int.Parse(lightLed.transform.parent.name.Substring(5));
            LightLed2ELE[] mirrorElements = left.GetChild(index).GetComponentsInChildren<LightLed2ELE>();
            if (Led2Hud.ContainsKey(left.transform.GetChild(index).transform))
            {
                GameObject go = Led2Hud[left.transform.GetChild(index).transform];
                Led2Hud.Remove(left.transform.GetChild(index).transform);
                Destroy(go.gameObject);
            }
            foreach (LightLed2ELE element in mirrorElements)
            {
                RemoveElement(element);
            }
        }
        if (Led2Hud.ContainsKey(lightLed.transform.parent))
        {
            GameObject go = Led2Hud[lightLed.transform.parent];
            Led2Hud.Remove(lightLed.transform.parent);
            Destroy(go.gameObject);
        }
        LightLed2ELE[] elements = lightLed.transform.parent.GetComponentsInChildren<LightLed2ELE>();
        foreach (LightLed2ELE element in elements)
        {
            RemoveElement(element);
        }
    }
    /// <summary>
    /// Copy methods clone the record with a shifted Position, append it, and rebuild everything.
    /// Down moves y by -2, up by +2, front moves z by -2 and behind by +2.
    /// </summary>
    public void CopyDown(LightLed2ELE lightLed)
    {
        LightLed2ELEData ledData = lightLed.Data;
        Vector3 position = ledData.Position;
        position.y = position.y - 2;
        LightLed2ELEData data = new LightLed2ELEData(ledData.Id, ledData.Name, ledData.Model, ledData.Count, ledData.Scale, position, ledData.EulerAngles, ledData.Color, ledData.MapPath, ledData.Panel, ledData.ledWidth, ledData.hRotation, ledData.vRotation, ledData.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    public void CopyUp(LightLed2ELE lightLed)
    {
        LightLed2ELEData ledData = lightLed.Data;
        Vector3 position = ledData.Position;
        position.y = position.y + 2;
        LightLed2ELEData data = new LightLed2ELEData(ledData.Id, ledData.Name, ledData.Model, ledData.Count, ledData.Scale, position, ledData.EulerAngles, ledData.Color, ledData.MapPath, ledData.Panel, ledData.ledWidth, ledData.hRotation, ledData.vRotation, ledData.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    public void CopyRight(LightLed2ELE lightLed)
    {
        LightLed2ELEData ledData = lightLed.Data;
        Vector3 position = ledData.Position;
        // Shifts by the strip width plus a gap of 2; x 1 with ledWidth 4 gives 7.
        position.x = position.x + lightLed.Data.ledWidth + 2;
        LightLed2ELEData data = new LightLed2ELEData(ledData.Id, ledData.Name, ledData.Model, ledData.Count, ledData.Scale, position, ledData.EulerAngles, ledData.Color, ledData.MapPath, ledData.Panel, ledData.ledWidth, ledData.hRotation, ledData.vRotation, ledData.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    public void CopyLeft(LightLed2ELE lightLed)
    {
        LightLed2ELEData ledData = lightLed.Data;
        Vector3 position = ledData.Position;
        position.x = position.x - lightLed.Data.ledWidth - 2;
        LightLed2ELEData data = new LightLed2ELEData(ledData.Id, ledData.Name, ledData.Model, ledData.Count, ledData.Scale, position, ledData.EulerAngles, ledData.Color, ledData.MapPath, ledData.Panel, ledData.ledWidth, ledData.hRotation, ledData.vRotation, ledData.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    public void CopyFront(LightLed2ELE lightLed)
    {
        LightLed2ELEData ledData = lightLed.Data;
        Vector3 position = ledData.Position;
        position.z = position.z - 2;
        LightLed2ELEData data = new LightLed2ELEData(ledData.Id, ledData.Name, ledData.Model, ledData.Count, ledData.Scale, position, ledData.EulerAngles, ledData.Color, ledData.MapPath, ledData.Panel, ledData.ledWidth, ledData.hRotation, ledData.vRotation, ledData.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    public void CopyBehind(LightLed2ELE lightLed)
    {
        LightLed2ELEData ledData = lightLed.Data;
        Vector3 position = ledData.Position;
        position.z = position.z + 2;
        LightLed2ELEData data = new LightLed2ELEData(ledData.Id, ledData.Name, ledData.Model, ledData.Count, ledData.Scale, position, ledData.EulerAngles, ledData.Color, ledData.MapPath, ledData.Panel, ledData.ledWidth, ledData.hRotation, ledData.vRotation, ledData.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    #region 创建container

    /// <summary>
    /// Instantiates the container prefab under this group with zero local position and unit scale,
    /// and adds the AlignTool the create helpers read. Callers reparent and name it afterwards.
    /// </summary>
    private Transform GetContainer()
    {
        GameObject go = GameObject.Instantiate(containerPre, this.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.AddComponent<AlignTool>();
        return go.transform;
    }
    #endregion
    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        // For elements built here, the object two levels up is the left, right or middle parent,
        // so its name becomes the key.
        targetKey = target.transform.parent.parent.name;
    }
    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);
        targetKey = string.Empty;
    }

    /// <summary>
    /// The toggled flag is applied through ChangeM. Then the middle HUD buttons are dimmed to alpha
    /// 0.4 when hidden and raised to 0.7 when shown.
    /// </summary>
    public void changeLed(GameObject btn)
    {
        Data.isShowM = !Data.isShowM;
        ChangeM(Data.isShowM);
        if (Data.isShowM == false)
        {
            foreach (KeyValuePair<Transform, GameObject> keyValuePair in Led2Hud)
            {
                if (keyValuePair.Key.parent == middle) keyValuePair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (KeyValuePair<Transform, GameObject> keyValuePair in Led2Hud)
            {
                if (keyValuePair.Key.parent == middle) keyValuePair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
    /// <summary>
    /// Same pattern as changeLed, but for the side flag; it recolors every HUD whose container is
    /// not under middle.
    /// </summary>
    public void changLedS(GameObject btn)
    {
        Data.isShowSide = !Data.isShowSide;
        ChangeSide(Data.isShowSide);

        if (Data.isShowSide == false)
        {
            foreach (KeyValuePair<Transform, GameObject> keyValuePair in Led2Hud)
            {
                if (keyValuePair.Key.parent != middle) keyValuePair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (KeyValuePair<Transform, GameObject> keyValuePair in Led2Hud)
            {
                if (keyValuePair.Key.parent != middle) keyValuePair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
}
