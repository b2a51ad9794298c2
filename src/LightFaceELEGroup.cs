/*
 * Builds the front face LED elements under one middle root, with one container for each entry in
 * Data.childDatas. Assigning Data clears all elements and huds and rebuilds. Change(faceELE, ...)
 * updates one element and rebuilds only its container, keeping that element first through the
 * shared currentLed field. Visibility depends on this group's face flag and the frame group's
 * front flag, and the middle root is placed from LightFrameELEGroup.current.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class LightFaceELEGroup : ElementGroup
{
    public static LightFaceELEGroup current;
    protected LightFaceELEGroupData m_Data;

    public GameObject containerPre;
    public Transform middle;

    /// <summary>
    /// Set only inside Change(faceELE, ...) so that element survives the rebuild as slot 0; reset
    /// to null afterwards.
    /// </summary>
    private LightFaceELE currentLed;
    private LightFaceELEData currentELEData;


    /// <summary>
    /// One hud per container, which stops repeated rebuilds from stacking huds.
    /// </summary>
    protected Dictionary<Transform, GameObject> FaceHud = new Dictionary<Transform, GameObject>();


    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    public LightFaceELEGroupData Data
    {
        get { return m_Data; }
        set
        {
            m_Data = value;
            base.Data = value;
            createLeds();
        }
    }



    public void Change(bool isShowFace)
    {
        Data.isShowFace = isShowFace;
        Change();
    }

    public override void Change()
    {
        // The middle root shows only when both the face flag and the frame's front flag are true.
        middle.gameObject.SetActive(Data.isShowFace && LightFrameELEGroup.current.Data.isShowFront);
        base.Change();
    }




    public void Change(LightFaceELE faceELE, int count, float ledWidth, float posX, Color color)
    {
        faceELE.Data.Count = count;
        faceELE.Data.ledWidth = ledWidth;
        // Only x is taken from the caller; y and z are reset to 0.
        faceELE.Data.Position = new Vector3(posX, 0, 0);
        faceELE.Data.Color = color;

        currentLed = faceELE;
        Vector3 start = new Vector3(-currentLed.Data.ledWidth / 2, 0, 0);
        Vector3 end = new Vector3(currentLed.Data.ledWidth / 2, 0, 0);

        // There is a single side, so no mirrored container is rebuilt.
        createLed(currentLed.Data, faceELE.transform.parent, currentLed.Data.Count, start, end, currentLed.Data.Color);
        currentLed = null;
        Change();
    }

    private void createLeds()
    {
        // Passing true also finds elements under an inactive middle root.
        var leds = middle.GetComponentsInChildren<LightFaceELE>(true);
        foreach (var led in leds)
        {
            RemoveElement(led);
        }
        foreach (var item in FaceHud) Destroy(item.Value);
        FaceHud.Clear();

        foreach (var data in Data.childDatas)
        {
            Transform container = GetContainer();
            container.SetParent(middle);
            createLed(data, container, data.Count, new Vector3(-data.ledWidth / 2, 0, 0), new Vector3(data.ledWidth / 2, 0, 0), data.Color);
        }
        // Containers with no child transforms are destroyed at the end of the frame.
        foreach (Transform temp in middle.transform)
        {
            if (temp.childCount == 0)
                Destroy(temp.gameObject);
        }
    }

    private void createLed(LightFaceELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {

        if (data != null)
        {
            currentELEData = data;
        }
        {
            // Every existing element except currentLed is removed before count elements are added.
            LightFaceELE[] leds = container.GetComponentsInChildren<LightFaceELE>();
            foreach (var led in leds)
            {
                if (led == currentLed)
                {
                    continue;
                }
                RemoveElement(led);
            }
            for (int i = 0; i < count; i++)
            {
                if (data != null)
                {
                    LightFaceELE ele;
                    if (i == 0 && currentLed != null)
                    {
                        ele = currentLed;
                    }
                    else
                    {
                        ele = ElementManager.Get<LightFaceELE>(data.Id, data.Model);
                    }
                    ele.transform.SetParent(container.transform);

                    ele.Data = currentELEData;
                    ele.SetColor(currentELEData.Color);

                    AddElement(ele);
                }
            }
        }
        if (!FaceHud.ContainsKey(container))
        {
            var hud = HudManager.instance.GetHud(container, "Face灯");
            hud.name = "FaceHud";
            hud.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hud).onClick = changeFace;
            FaceHud.Add(container, hud);
        }



        var align = container.GetComponent<AlignTool>();

        align.startAngle = currentELEData.EulerAngles;

        align.endAngle = currentELEData.EulerAngles;

        align.Realign(start, end);
        // Every container gets the same name, so containers are told apart by the FaceHud map
        // rather than by name.
        container.name = "Middle";
        // Tilted 20 degrees, with yaw from hRotation and roll from the negated vRotation.
        container.localEulerAngles = new Vector3(20, currentELEData.hRotation, -currentELEData.vRotation);
        middle.gameObject.SetActive(Data.isShowFace && LightFrameELEGroup.current.Data.isShowFront);


        Vector3 vector3 = container.localPosition;

        vector3.z = currentELEData.Position.z;
        vector3.x = currentELEData.Position.x;
        vector3.y = currentELEData.Position.y;
        container.localPosition = vector3;

        SetPosition();
    }

    public void SetPosition()
    {
        // Requires at least one frame childDatas entry; e.g. Scale.y 1 and frontPosZ 2 place the
        // root at (0, 1.13, -1.4).
        middle.transform.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y + 0.13f, -LightFrameELEGroup.current.Data.frontPosZ + 0.6f);
    }


    private Transform GetContainer()
    {
        GameObject go = Instantiate(containerPre, this.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // createLed reads this AlignTool with GetComponent.
        go.AddComponent<AlignTool>();

        return go.transform;
    }

    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        // The grandparent of a selected element is the middle root, whose name becomes targetKey.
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
            foreach (var hud in FaceHud)
            {
                // Alpha 0.4 means faces are hidden and 0.7 means they are shown.
                hud.Value.GetComponent<UIButton>().defaultColor = new Color(0f, 1f, 1f, 0.4f);
            }
            return;
        }
        foreach (var hud in FaceHud)
        {
            hud.Value.GetComponent<UIButton>().defaultColor = new Color(0f, 1f, 1f, 0.7f);
        }
    }




}
