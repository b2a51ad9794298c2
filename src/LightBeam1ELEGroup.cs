/*
 * Builds the beam lights on the side frames as mirrored pairs. Each entry in Data.childDatas gets
 * a container "Left{n}" under left and "Right{n}" under right, both filled with a row of Count
 * beams from the same data object, with x, the horizontal and vertical turns and angleZ flipped
 * for the left side. Setting Data rebuilds every pair; the editing Change rebuilds one pair while
 * keeping the edited beam and its mirror, and copy or Delete change childDatas. currentBeam and
 * currentELEData carry state between a caller and createBeamLight, and the pairs follow
 * LightFrameELEGroup.current for position and visibility.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 侧灯架上的Beam灯组，左右成对（镜像）摆放
/// </summary>
public class LightBeam1ELEGroup : ElementGroup
{
    public static LightBeam1ELEGroup current;

    protected LightBeam1ELEGroupData m_Data;

    public GameObject containerPre;

    public Transform left;
    public Transform right;

    private LightBeam1ELE currentBeam;
    private LightBeam1ELEData currentELEData;

    /// <summary>
    /// This field is static, so the shown-or-hidden state of the beam meshes is shared by every
    /// instance and outlives a Data reload. It starts as shown.
    /// </summary>
    private static bool isShowBeamlight = true;   //控制侧灯架Beam灯光束渲染显示

    /// <summary>
    /// Holds one HUD button per container, keyed by the container's transform.
    /// </summary>
    protected Dictionary<Transform, GameObject> Beam1Hud = new Dictionary<Transform, GameObject>();


    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    public LightBeam1ELEGroupData Data
    {
        get { return m_Data; }
        set
        {
            m_Data = value;
            base.Data = value;
            createBeamLights();
        }
    }

    // 反转灯光组中所有光束的渲染显示状态
    public void ChangeBeamLight()
    {
        if (Data == null)
            return;
        // GetComponentsInChildren without true skips beams on inactive objects, so their renderers
        // keep their old state while the flag still flips.
        Lightbeam[] lights = this.GetComponentsInChildren<Lightbeam>();
        isShowBeamlight = !isShowBeamlight;
        foreach (Lightbeam thislight in lights)
        {
            thislight.GetComponent<MeshRenderer>().enabled = isShowBeamlight;
        }
    }

    public override void Change()
    {
        // Each side is shown only when beams are on and the frame group shows its side frames.
        left.gameObject.SetActive(Data.isShowBeam && LightFrameELEGroup.current.Data.isShowSide);
        right.gameObject.SetActive(Data.isShowBeam && LightFrameELEGroup.current.Data.isShowSide);
        base.Change();
    }

    /// <summary>
    /// 改变  beam相关值  刷新组数据（没有EulerAngles和angleZ，保持原值）
    /// </summary>
    public void Change(LightBeam1ELE lightBeam, int count, float beamLightWidth, float posX, float posY, float posZ,
        float rotation, float angle, float wholeAngle, float hRotation, float vRotation, float intension, Color color)
    {
        lightBeam.Data.Count = count;
        lightBeam.Data.beamLightWidth = beamLightWidth;
        lightBeam.Data.Position = new Vector3(posX, posY, posZ);
        lightBeam.Data.rotation = rotation;
        lightBeam.Data.angle = angle;
        lightBeam.Data.wholeAngle = wholeAngle;
        lightBeam.Data.hRotation = hRotation;
        lightBeam.Data.vRotation = vRotation;
        lightBeam.Data.intension = intension;
        lightBeam.Data.Color = color;

        // Kept so createBeamLight reuses this beam as the first item of its row rather than
        // removing it.
        currentBeam = lightBeam;
        int index = 0;
        // Finds the beam's position among its container's children, so that the mirror's child at
        // the same position can be reused on the other side.
        for (int i = 0; i < lightBeam.transform.parent.childCount; i++)
        {
            if (lightBeam.transform.parent.GetChild(i) == lightBeam.transform)
            {
                index = i;
            }
        }

        Transform container = lightBeam.transform.parent;
        Transform mirror = GetMirror(container);
        // Container names start with L for the left side and R for the right.
        bool isLeft = container.name.Substring(0, 1) == "L";
        createBeamLight(lightBeam.Data, container, isLeft);

        // The mirror is rebuilt from the same data object, so both sides stay identical apart from
        // the side flips.
        currentBeam = mirror.GetChild(index).GetComponent<LightBeam1ELE>();
        createBeamLight(lightBeam.Data, mirror, !isLeft);

        // currentELEData now holds lightBeam.Data, set by the createBeamLight calls above.
        updateAngle(currentELEData);

        // Cleared so that later rebuilds remove every old beam.
        currentBeam = null;

        Change();
    }

    private void createBeamLights()
    {
        // Passing true includes beams under inactive sides, which are hidden whenever beams or
        // side frames are off.
        LightBeam1ELE[] leftChildren = left.GetComponentsInChildren<LightBeam1ELE>(true);
        foreach (LightBeam1ELE child in leftChildren)
        {
            RemoveElement(child);
        }
        LightBeam1ELE[] rightChildren = right.GetComponentsInChildren<LightBeam1ELE>(true);
        foreach (LightBeam1ELE child in rightChildren)
        {
            RemoveElement(child);
        }
        //旧容器会被销毁，它们的按钮也要销毁
        foreach (KeyValuePair<Transform, GameObject> childb in Beam1Hud)
        {
            Destroy(childb.Value);
        }
        Beam1Hud.Clear();

        int index = 0;
        foreach (LightBeam1ELEData childData in Data.childDatas)
        {
            // Containers are made under this group and then moved to their side. The shared index
            // n in their names is what GetMirror uses to pair them.
            Transform containerl = GetContainer();
            containerl.name = "Left" + index;
            containerl.SetParent(left);
            createBeamLight(childData, containerl, true);

            Transform containerr = GetContainer();
            containerr.name = "Right" + index;
            containerr.SetParent(right);
            createBeamLight(childData, containerr, false);

            index++;
            updateAngle(childData);
        }

        // Any container left without children at this point is destroyed.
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
    }

    /// <summary>
    /// 在一个容器里排一行Beam灯，左边的容器是右边的镜像
    /// </summary>
    private void createBeamLight(LightBeam1ELEData data, Transform container, bool isLeft)
    {
        // Remembered so the caller can pass it to updateAngle.
        currentELEData = data;
        int count = data.Count;
        // The row spans beamLightWidth along x, centered on the container: a width of 4 gives -2
        // to 2.
        Vector3 start = new Vector3(-data.beamLightWidth / 2, 0, 0);
        Vector3 end = new Vector3(data.beamLightWidth / 2, 0, 0);
        // A value of -1 on the left mirrors angleZ, the turns and x; +1 on the right keeps them as
        // they are.
        float side = isLeft ? -1 : 1;

        // Old beams are removed, except the one the caller wants kept, which stays in place as
        // item 0.
        LightBeam1ELE[] childrens = container.GetComponentsInChildren<LightBeam1ELE>();
        foreach (LightBeam1ELE child in childrens)
        {
            if (child == currentBeam)
                continue;
            RemoveElement(child);
        }
        float firstAngle = 0;
        float eachAngle = 0;
        float len = 0;
        float distance = 0;
        float height = 0;
        bool isFan = false;
        bool isStraight = false;
        // middleIndex lands on a beam only for odd counts: 5 beams give 2, while 4 beams give 1.5.
        float middleIndex = (count - 1) / 2.0f;
        // A wholeAngle of zero or more spreads the beams evenly from +wholeAngle down to
        // -wholeAngle: 3 beams and 30 give 30, 0 and -30. A single beam always gets 0.
        if (data.wholeAngle >= 0 || count <= 1)
        {
            firstAngle = count > 1 ? data.wholeAngle : 0;
            eachAngle = count > 1 ? 2 * data.wholeAngle / (count - 1) : data.wholeAngle;
        }
        else if (data.wholeAngle > -89.5f)
        {
            float distacneAll = Vector2.Distance(start, end);
            len = distacneAll / 2;
            distance = distacneAll / (count - 1);
            height = len / Mathf.Tan(Mathf.Deg2Rad * -data.wholeAngle);
            isFan = true;
        }
        else
        {
            isStraight = true;
        }
        for (int i = 0; i < count; i++)
        {
            LightBeam1ELE item;
            // The kept beam takes the first slot; every other slot gets an element from
            // ElementManager.Get.
            if (i == 0 && currentBeam != null)
            {
                item = currentBeam;
            }
            else
            {
                item = ElementManager.Get<LightBeam1ELE>(data.Id, data.Model);
            }

            item.transform.SetParent(container.transform);

            item.Data = data;
            item.SetColor(data.Color);
            item.SetIntension(data.intension);

            float currentAngle = firstAngle - i * eachAngle;
            if (isFan)
            {
                // The 0.1 tolerance catches the exact middle beam of an odd count.
                if (Mathf.Abs(middleIndex - i) < 0.1f)
                {
                    currentAngle = 0;
                }
                else
                {
                    // The angle is the atan of the beam's x distance from the row middle over
                    // height, made negative for beams before the middle.
                    currentAngle = Mathf.Atan2(Mathf.Abs(len - distance * i), height) * Mathf.Rad2Deg;
                    currentAngle *= i < middleIndex ? -1 : 1;
                }
            }
            if (isStraight)
            {
                if (Mathf.Abs(middleIndex - i) < 0.1f)
                {
                    currentAngle = 0;
                }
                else
                {
                    currentAngle = i < middleIndex ? -90 : 90;
                }
            }

            //左边 +angleZ，右边 -angleZ
            Transform lightPart = item.transform.Find("LightPart");
            // Tilts by data.rotation about x, then by the spread angle about y; angleZ is applied
            // afterwards in the beam's own frame.
            lightPart.localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(currentAngle, Vector3.up);
            lightPart.Rotate(-side * Vector3.forward * data.angleZ, Space.Self);

            AddElement(item);
        }
        if (!Beam1Hud.ContainsKey(container))
        {
            GameObject hudTemp = HudManager.instance.GetHud(container, "Beam灯");
            hudTemp.name = "Beam1Hud";
            // The HUD button is raised 2 units above where GetHud placed it.
            hudTemp.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hudTemp).onClick = changeBeam;
            Beam1Hud.Add(container, hudTemp);
        }
        AlignTool alignTool = container.GetComponent<AlignTool>();
        // Realign runs after every beam is parented, with both angle ends set to the data's
        // EulerAngles.
        alignTool.startAngle = data.EulerAngles;
        alignTool.endAngle = data.EulerAngles;
        alignTool.Realign(start, end);
        //左边 (0,-h,v)，右边 (0,h,-v)
        container.localEulerAngles = new Vector3(0, side * data.hRotation, -side * data.vRotation);

        (isLeft ? left : right).gameObject.SetActive(Data.isShowBeam && LightFrameELEGroup.current.Data.isShowSide);

        // Only x is mirrored: a data x of 3 puts the left container at -3 and the right at 3.
        Vector3 pos = container.localPosition;
        pos.z = data.Position.z;
        pos.x = side * data.Position.x;
        pos.y = data.Position.y;
        container.localPosition = pos;

        // Re-attaches both sides to the side frames after every row is built.
        SetPosition();
    }

    /// <summary>
    /// 挂在左右侧灯架上，和侧灯架一起转
    /// </summary>
    public void SetPosition()
    {
        // Without frame data, nothing is moved.
        if (LightFrameELEGroup.current.Data == null)
            return;
        // Both sides sit on their frame, raised by the first frame element's Scale.y minus 1 (for
        // example, Scale.y 3 gives 2). The right side's yaw is the negative of the left's.
        left.transform.localPosition = LightFrameELEGroup.current.left.localPosition + new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 1, 0);
        right.transform.localPosition = LightFrameELEGroup.current.right.localPosition + new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 1, 0);
        left.transform.localEulerAngles = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].EulerAngles.y, 0);
        right.transform.localEulerAngles = new Vector3(0, -LightFrameELEGroup.current.Data.childDatas[0].EulerAngles.y, 0);
    }

    public void Delete(LightBeam1ELE lightBeam)
    {
        // Beams marked cantremove are kept.
        if (lightBeam.Data.cantremove)
            return;
        Data.childDatas.Remove(lightBeam.Data);
        Transform container = lightBeam.transform.parent;
        // The mirror is looked up from the container's name, then the rows and HUD buttons of both
        // containers are removed.
        removeContainer(GetMirror(container));
        removeContainer(container);
    }

    public void CopyDown(LightBeam1ELE lightBeam)
    {
        copy(lightBeam, new Vector3(0, -2, 0));
    }

    public void CopyUp(LightBeam1ELE lightBeam)
    {
        copy(lightBeam, new Vector3(0, 2, 0));
    }

    public void CopyLeft(LightBeam1ELE lightBeam)
    {
        // Sideways copies step by the row width plus 2, which is 6 for a width of 4. Since each
        // side mirrors x, the copy moves the same way on both sides relative to its own frame.
        copy(lightBeam, new Vector3(-(lightBeam.Data.beamLightWidth + 2), 0, 0));
    }

    public void CopyRight(LightBeam1ELE lightBeam)
    {
        copy(lightBeam, new Vector3(lightBeam.Data.beamLightWidth + 2, 0, 0));
    }

    private void copy(LightBeam1ELE lightBeam, Vector3 offset)
    {
        LightBeam1ELEData beamdata = lightBeam.Data;
        Vector3 p = beamdata.Position + offset;
        LightBeam1ELEData data = new LightBeam1ELEData(beamdata.Id, beamdata.Name, beamdata.Model, beamdata.Count, beamdata.Scale, p, beamdata.EulerAngles, beamdata.Color,
            beamdata.MapPath, beamdata.Panel, beamdata.beamLightWidth, beamdata.hRotation, beamdata.vRotation, beamdata.rotation, beamdata.angle, beamdata.wholeAngle,
            beamdata.angleZ, beamdata.intension);
        Data.childDatas.Add(data);
        // No beam is kept, so the full rebuild recreates every pair, including the new one.
        currentBeam = null;
        createBeamLights();
    }

    /// <summary>
    /// 找到成对的另一边容器，编号是"Left"/"Right"后面的整个数字
    /// </summary>
    private Transform GetMirror(Transform container)
    {
        if (container.name.Substring(0, 1) == "L")
        {
            // The number is everything after the prefix, so "Left12" pairs with "Right12".
            return right.Find("Right" + int.Parse(container.name.Substring(4)));
        }
        return left.Find("Left" + int.Parse(container.name.Substring(5)));
    }

    private void removeContainer(Transform container)
    {
        if (Beam1Hud.ContainsKey(container))
        {
            GameObject temp = Beam1Hud[container];
            Beam1Hud.Remove(container);
            Destroy(temp.gameObject);
        }
        LightBeam1ELE[] temps = container.GetComponentsInChildren<LightBeam1ELE>();
        foreach (LightBeam1ELE tempone in temps)
        {
            RemoveElement(tempone);
        }
    }

    private Transform GetContainer()
    {
        // Each container is a new instance of containerPre with its own added AlignTool.
        GameObject container = Instantiate(containerPre, transform);
        container.transform.localPosition = Vector3.zero;
        container.transform.localScale = Vector3.one;
        container.AddComponent<AlignTool>();
        return container.transform;
    }

    /// <summary>
    /// 改变角度宽度等
    /// </summary>
    private void updateAngle(LightBeam1ELEData beamLightELEData)
    {
        if (beamLightELEData == null)
            return;
        Lightbeam[] lights = this.GetComponentsInChildren<Lightbeam>();
        foreach (Lightbeam thislight in lights)
        {
            // Beams are matched by reference to the data object, so both mirrored containers of
            // one entry update. Beams on inactive objects are skipped.
            if (thislight.GetComponentInParent<ElementBase>().Data != beamLightELEData) continue;
            // The beam's bottom radius is set from the data's angle before its mesh is
            // regenerated.
            thislight.RadiusBottom = beamLightELEData.angle;
            thislight.GenerateBeam();
        }
    }

    public void changeBeam(GameObject btn)
    {
        Data.isShowBeam = !Data.isShowBeam;
        Change();
        foreach (KeyValuePair<Transform, GameObject> childb in Beam1Hud)
        {
            // All beam HUD buttons show alpha 0.7 while beams are on and 0.4 while they are off.
            childb.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, Data.isShowBeam ? 0.7f : 0.4f);
        }
    }

}
