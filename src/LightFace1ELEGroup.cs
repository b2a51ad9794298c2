/*
 * Builds and keeps in sync two mirrored sets of face LED elements, one on a left root and one on a
 * right root, with one container pair for each entry in Data.childDatas. Assigning Data clears all
 * existing elements and huds and rebuilds every pair. Change(faceELE, ...) edits one element's
 * data and rebuilds its container together with the matching container on the other side, found by
 * container name and sibling index. createFace1L and createFace1R share currentFace and
 * currentELEData as scratch state, so currentFace must be set before they run if an element is to
 * be kept. Visibility and placement follow LightFrameELEGroup.current.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class LightFace1ELEGroup : ElementGroup
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static LightFace1ELEGroup current;
    protected LightFace1ELEGroupData m_Data;

    public GameObject containerPre;

    /// <summary>
    /// Element kept as the first LED when a container is rebuilt; set only inside Change(faceELE,
    /// ...) and reset to null there, so full rebuilds create every element fresh.
    /// </summary>
    private LightFace1ELE currentFace;
    /// <summary>
    /// Data applied to every element of the container being built; a null data argument leaves the
    /// previous value in place.
    /// </summary>
    private LightFace1ELEData currentELEData;

    public Transform left;
    public Transform right;

    /// <summary>
    /// Holds one hud per container, so rebuilding a container never adds a second hud; every hud is
    /// destroyed and the map cleared on a full rebuild.
    /// </summary>
    protected Dictionary<Transform, GameObject> Face1Hud = new Dictionary<Transform, GameObject>();


    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    public LightFace1ELEGroupData Data
    {
        get { return m_Data; }
        set
        {
            // Assigning Data discards all current elements and huds and rebuilds both sides from
            // childDatas.
            m_Data = value;
            base.Data = value;
            createFace1s();
        }
    }



    public void Change(bool isShowFace)
    {
        Data.isShowFace = isShowFace;
        Change();
    }

    public override void Change()
    {
        // A side shows only when this group's face flag and the frame group's side flag are both
        // true.
        left.gameObject.SetActive(Data.isShowFace&&LightFrameELEGroup.current.Data.isShowSide);
        right.gameObject.SetActive(Data.isShowFace && LightFrameELEGroup.current.Data.isShowSide);
        base.Change();
    }




    public void Change(LightFace1ELE faceELE, int count, float ledWidth ,float posZ ,Color color)
    {
        faceELE.Data.Count = count;
        faceELE.Data.ledWidth = ledWidth;
        faceELE.Data.Position = new Vector3(0, 0, posZ);
        faceELE.Data.Color = color;

        currentFace = faceELE;
        // Finds faceELE's sibling index so the element at the same index in the mirrored container
        // can be reused.
        int index = 0;
        for(int i = 0; i < faceELE.transform.parent.childCount; i++)
        {
            if(faceELE.transform.parent.GetChild(i) == faceELE.transform)
            {
                index = i;
            }
        }
        Vector3 start = new Vector3(-currentFace.Data.ledWidth / 2, 0, 0);
        Vector3 end = new Vector3(currentFace.Data.ledWidth / 2, 0, 0);
        // Containers are named Left{i} and Right{i}; the first letter picks the side and the rest
        // is the entry index, e.g. "Left2".Substring(4) gives "2", so the mirror is
        // Find("Right2"), while Substring(5) strips "Right".
        if (faceELE.transform.parent.name.Substring(0, 1) == "L")
        {
            createFace1L(currentFace.Data, faceELE.transform.parent,  faceELE.Data.Count, start, end, faceELE.Data.Color);
            Transform rightLed = right.transform.Find("Right"+ faceELE.transform.parent.name.Substring(4));
            // The mirror element becomes currentFace so it survives as the first LED of the
            // rebuilt right container, which takes count, width and color from faceELE.
            currentFace = rightLed.GetChild(index).GetComponent<LightFace1ELE>();
            createFace1R(currentFace.Data, rightLed, faceELE.Data.Count, start, end, faceELE.Data.Color);
        }
        else if(faceELE.transform.parent.name.Substring(0, 1) == "R")
        {
            createFace1R(currentFace.Data, faceELE.transform.parent, faceELE.Data.Count, start, end,faceELE.Data.Color);
            Transform leftLed = left.transform.Find("Left" + faceELE.transform.parent.name.Substring(5));
            currentFace = leftLed.GetChild(index).GetComponent<LightFace1ELE>();
            createFace1L(currentFace.Data, leftLed, faceELE.Data.Count, start, end, faceELE.Data.Color);
        }
        // Cleared so later rebuilds do not keep this element.
        currentFace = null;
        Change();
    }

    private void createFace1s()
    {
        // Passing true includes inactive elements, since a hidden side root deactivates its
        // children.
        var leds = left.GetComponentsInChildren<LightFace1ELE>(true);
        foreach (var led in leds)
        {
            RemoveElement(led);
        }
        var leds1 = right.GetComponentsInChildren<LightFace1ELE>(true);
        foreach (var led in leds1)
        {
            RemoveElement(led);
        }
        foreach (var item in Face1Hud) Destroy(item.Value);
        Face1Hud.Clear();

        int i = 0;
        foreach (var data in Data.childDatas)
        {
            Transform containerL = GetContainer();
            // Change(faceELE, ...) depends on this naming to find the mirrored container.
            containerL.name = "Left" + i;
            containerL.SetParent(left);
            // Both containers of a pair receive the same data entry; createFace1L negates x to
            // mirror the left one.
            createFace1L(data, containerL, data.Count, new Vector3(-data.ledWidth / 2, 0, 0), new Vector3(data.ledWidth / 2, 0, 0), data.Color);
            Transform containerR = GetContainer();
            containerR.name = "Right" + i;
            containerR.SetParent(right);
            createFace1R(data, containerR, data.Count, new Vector3(-data.ledWidth / 2, 0, 0), new Vector3(data.ledWidth / 2, 0, 0), data.Color);
            i++;
        }
        // Containers left with no child transforms are destroyed; Unity defers Destroy to the end
        // of the frame, so the loop still sees every child.
        foreach (Transform temp in left.transform)
        {
            if(temp.childCount == 0)
            Destroy(temp.gameObject);
        }
        foreach (Transform temp in right.transform)
        {
            if (temp.childCount == 0)
                Destroy(temp.gameObject);
        }
    }

    private void createFace1L(LightFace1ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {

        if (data != null)
        {
            currentELEData = data;
        }
        {
            // Every existing element except currentFace is removed, then count elements are added,
            // with slot 0 reusing currentFace when it is set.
            LightFace1ELE[] leds = container.GetComponentsInChildren<LightFace1ELE>();
            foreach (var led in leds)
            {
                if (led == currentFace)
                {
                    continue;
                }
                RemoveElement(led);
            }
            for (int i = 0; i < count; i++)
            {
                if (data != null)
                {
                    LightFace1ELE ele;
                    if (i == 0 && currentFace != null)
                    {
                        ele = currentFace;
                    }
                    else
                    {
                        ele = ElementManager.Get<LightFace1ELE>(data.Id, data.Model);
                    }
                    ele.transform.SetParent(container.transform);

                    ele.Data = currentELEData;
                    ele.SetColor(currentELEData.Color);

                    AddElement(ele);
                }
            }
        }
        if (!Face1Hud.ContainsKey(container))
        {
            // The hud is raised 2 units over its container; clicking it toggles face visibility
            // for the whole group.
            var hud = HudManager.instance.GetHud(container, "Face灯");
            hud.name = "Face1Hud";
            hud.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hud).onClick = changeFace;
            Face1Hud.Add(container, hud);
        }



        var align = container.GetComponent<AlignTool>();

        // Equal start and end angles give every LED the same rotation, while Realign spreads them
        // from start to end, e.g. ledWidth 4 places them from x = -2 to x = 2.
        align.startAngle = currentELEData.EulerAngles;

        align.endAngle = currentELEData.EulerAngles;

        align.Realign(start, end);

        // Tilted 20 degrees, with the yaw negated against the right side so the two sides mirror
        // each other.
        container.localEulerAngles = new Vector3(20, -currentELEData.hRotation, 0);
        left.gameObject.SetActive(Data.isShowFace && LightFrameELEGroup.current.Data.isShowSide);


        Vector3 vector3 = container.localPosition;

        vector3.z = currentELEData.Position.z;
        // x is negated for the left side: a Position of (1.5, 0.3, 2) puts the left container at
        // (-1.5, 0.3, 2) and the right one at (1.5, 0.3, 2).
        vector3.x = -currentELEData.Position.x;
        vector3.y = currentELEData.Position.y;
        container.localPosition = vector3;

        // Side roots are repositioned on every build so they follow the frame's current size.
        SetPosition();
    }

    private void createFace1R(LightFace1ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {

        if (data != null)
        {
            currentELEData = data;
        }
        {
            LightFace1ELE[] leds = container.GetComponentsInChildren<LightFace1ELE>();
            foreach (var led in leds)
            {
                if (led == currentFace)
                {
                    continue;
                }
                RemoveElement(led);
            }
            for (int i = 0; i < count; i++)
            {
                if (data != null)
                {
                    LightFace1ELE ele;
                    if(i == 0 && currentFace != null)
                    {
                        ele = currentFace;
                    }
                    else
                    {
                        ele = ElementManager.Get<LightFace1ELE>(data.Id, data.Model);
                    }
                    ele.transform.SetParent(container.transform);

                    ele.Data = currentELEData;
                    ele.SetColor(currentELEData.Color);
                    AddElement(ele);
                }
            }
        }
        if (!Face1Hud.ContainsKey(container))
        {
            var hud = HudManager.instance.GetHud(container, "Face灯");
            hud.name = "Face1Hud";
            hud.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hud).onClick = changeFace;
            Face1Hud.Add(container, hud);
        }


        var align = container.GetComponent<AlignTool>();

        align.startAngle = currentELEData.EulerAngles;

        align.endAngle = currentELEData.EulerAngles;

        align.Realign(start, end);

        // Positive yaw here, against the left side's negative one.
        container.localEulerAngles = new Vector3(20, currentELEData.hRotation, 0);
        right.gameObject.SetActive(Data.isShowFace && LightFrameELEGroup.current.Data.isShowSide);

        Vector3 vector3 = container.localPosition;

        vector3.z = currentELEData.Position.z;
        vector3.x = currentELEData.Position.x;
        vector3.y = currentELEData.Position.y;
        container.localPosition = vector3;

        SetPosition();
    }

    public void SetPosition()
    {
        // Requires at least one entry in the frame group's childDatas; each side root sits 0.16
        // above the frame's first child height, and the yaw is mirrored between the sides.
        left.transform.localPosition = LightFrameELEGroup.current.left.localPosition + new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y + 0.16f, 0);
        right.transform.localPosition = LightFrameELEGroup.current.right.localPosition + new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y + 0.16f, 0);
        left.transform.localEulerAngles = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].EulerAngles.y, 0);
        right.transform.localEulerAngles = new Vector3(0, -LightFrameELEGroup.current.Data.childDatas[0].EulerAngles.y, 0);
    }


    private Transform GetContainer()
    {
        // The caller reparents with SetParent, which keeps world position, so the local position
        // set here is later overwritten by createFace1L or createFace1R.
        GameObject go = Instantiate(containerPre, this.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // createFace1L and createFace1R fetch this AlignTool with GetComponent.
        go.AddComponent<AlignTool>();

        return go.transform;
    }

    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        // An element's parent is its container and the container's parent is a side root, so
        // targetKey becomes that root's name.
        targetKey = target.transform.parent.parent.name;


    }
    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);

        targetKey = string.Empty;
    }

    public void changeFace(GameObject btn)
    {
        Data.isShowFace = !Data.isShowFace;

        Change(Data.isShowFace);
        if (!Data.isShowFace)
        {
            foreach (var hud in Face1Hud)
            {
                // Alpha 0.4 marks faces as hidden and 0.7 as shown.
                hud.Value.GetComponent<UIButton>().defaultColor = new Color(0f, 1f, 1f, 0.4f);
            }
            return;
        }
        foreach (var hud in Face1Hud)
        {
            hud.Value.GetComponent<UIButton>().defaultColor = new Color(0f, 1f, 1f, 0.7f);
        }
    }




}
