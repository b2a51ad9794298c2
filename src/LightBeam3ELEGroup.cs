/*
 * Builds and edits a group of beam-light bars from LightBeam3ELEGroupData. Each child data either
 * becomes one container under middle, or, when isMiddle is set, a mirrored pair of containers
 * named "Left{n}" and "Right{n}" under left and right. Setting Data or calling any Copy method
 * clears everything and rebuilds it through createBeamLights. Change(LightBeam3ELE, ...) writes
 * new values into one beam's data and rebuilds only its container, and its mirror, keeping that
 * beam through currentBeam. The three create methods share currentBeam and currentELEData, and
 * Beam3Hud keeps one HUD button per container that toggles middle or side visibility.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class LightBeam3ELEGroup : ElementGroup
{
    /// <summary>
    /// Set in Awake to the instance that woke most recently, so a later group replaces an earlier
    /// one.
    /// </summary>
    public static LightBeam3ELEGroup current;
    /// <summary>
    /// Backing store for Data; the setter also hands the same object to the base group.
    /// </summary>
    protected LightBeam3ELEGroupData m_Data;
    /// <summary>
    /// Prefab that GetContainer instantiates for every bar container; the caller then reparents it.
    /// </summary>
    public GameObject containerPre;
    /// <summary>
    /// Roots for mirrored bars: left holds "Left{n}" containers and right holds "Right{n}"
    /// containers built from the same isMiddle data, so each pair shares one data object.
    /// </summary>
    public Transform left;
    public Transform right;
    /// <summary>
    /// Root for the containers of data whose isMiddle is false; createBeamLight renames each of
    /// those containers "Middle".
    /// </summary>
    public Transform middle;

    /// <summary>
    /// While non-null, the create methods skip this element when clearing a container and reuse it
    /// as light 0 instead of fetching a new one; Change sets it and clears it after the rebuild.
    /// </summary>
    private LightBeam3ELE currentBeam;
    /// <summary>
    /// Data of the container built most recently; a null data argument keeps the previous value,
    /// which is then used for colour, rotation and position.
    /// </summary>
    private LightBeam3ELEData currentELEData;
    /// <summary>
    /// One HUD per container, keyed by the container transform so a container never gets a second
    /// HUD; cleared in createBeamLights and pruned by the delete methods.
    /// </summary>
    protected Dictionary<Transform, GameObject> Beam3Hud = new Dictionary<Transform, GameObject>();
    /// <summary>
    /// Static, so the show/hide state is shared by all groups and persists across rebuilds.
    /// </summary>
    public static bool isShowBeamlight = true;

    /// <summary>
    /// current is assigned before base.Awake runs, so anything the base reaches during Awake
    /// already sees this instance.
    /// </summary>
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    public LightBeam3ELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            base.Data = value;
            // createBeamLights reads the new data through Data, so both assignments must come
            // first.
            createBeamLights();
        }
    }

    /// <summary>
    /// Flips the shared flag and applies it to the MeshRenderer of every Lightbeam under the group;
    /// lights created later are not touched by this call.
    /// </summary>
    public void ChangeBeamLight()
    {
        if (Data == null)
        {
            return;
        }
        Lightbeam[] beamLights = GetComponentsInChildren<Lightbeam>();
        // The flag flips once per call even when there are no Lightbeam children.
        isShowBeamlight = !isShowBeamlight;
        foreach (Lightbeam beamLight in beamLights)
        {
            beamLight.GetComponent<MeshRenderer>().enabled = isShowBeamlight;
        }
    }

    /// <summary>
    /// Stores the middle visibility flag and reapplies all root visibility through Change.
    /// </summary>
    public void ChangeMiddle(bool isShowMiddle)
    {
        Data.isShowM = isShowMiddle;
        Change();
    }

    public void ChangeSide(bool isShowSide)
    {
        Data.isShowSide = isShowSide;
        Change();
    }

    /// <summary>
    /// Left and right always share isShowSide, so a mirrored pair is shown or hidden together.
    /// </summary>
    public override void Change()
    {
        left.gameObject.SetActive(Data.isShowSide);
        right.gameObject.SetActive(Data.isShowSide);
        middle.gameObject.SetActive(Data.isShowM);
        base.Change();
    }

    /// <summary>
    /// Puts all three roots on the same local point, 0.5 units back along z; the create methods
    /// pass the first stage element's position raised by its y scale.
    /// </summary>
    public void SetPosition(float posX, float posY, float posZ)
    {
        middle.transform.localPosition = new Vector3(posX, posY, posZ - 0.5f);
        left.transform.localPosition = new Vector3(posX, posY, posZ - 0.5f);
        right.transform.localPosition = new Vector3(posX, posY, posZ - 0.5f);
    }

    /// <summary>
    /// Light重置 
    /// </summary>
    public void Change(LightBeam3ELE lightBeam, int count, float beamLightWidth, float posX, float posY, float posZ,
        float hRotation, float vRotation, float rotation, float eulerAnglesX, float angle, float wholeAngle, float angleZ, float intension, Color color)
    {
        // Copies every edited value into the beam's data; only the x euler angle is kept, and
        // angle later becomes the beam's RadiusBottom in updateAngle.
        lightBeam.Data.Count = count;
        lightBeam.Data.beamLightWidth = beamLightWidth;
        lightBeam.Data.Position = new Vector3(posX, posY, posZ);
        lightBeam.Data.hRotation = hRotation;
        lightBeam.Data.vRotation = vRotation;
        lightBeam.Data.rotation = rotation;
        lightBeam.Data.EulerAngles = new Vector3(eulerAnglesX, 0, 0);
        lightBeam.Data.angle = angle;
        lightBeam.Data.wholeAngle = wholeAngle;
        lightBeam.Data.angleZ = angleZ;
        lightBeam.Data.intension = intension;
        lightBeam.Data.Color = color;
        // Marks the edited beam so the rebuild keeps it instead of removing it.
        currentBeam = lightBeam;
        // Position of the edited beam among its container's children, used to find its twin in the
        // mirrored container.
        int index = 0;
        //标记是哪个光
        for (int i = 0; i < lightBeam.transform.parent.childCount; i++)
        {
            if (lightBeam.transform.parent.GetChild(i) == lightBeam.transform)
            {
                index = i;
            }
        }
        //第一个灯的位置
        Vector3 start = new Vector3(-currentBeam.Data.beamLightWidth / 2, 0, 0);
        // The bar runs symmetrically about the container origin; for a width of 4 it spans x = -2
        // to x = 2.
        Vector3 end = new Vector3(currentBeam.Data.beamLightWidth / 2, 0, 0);
        if (lightBeam.Data.isMiddle)
        {
            Transform mirror;
            // The first letter of the container name tells which side was edited, because
            // createBeamLights names mirrored containers "Left{n}" and "Right{n}".
            if (lightBeam.transform.parent.name.Substring(0, 1) == "L")
            {
                createBeamLightML(currentBeam.Data, lightBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color, index);
                // "Left" has 4 characters, so "Left3" gives "3" and finds "Right3".
                mirror = this.right.transform.Find("Right" + lightBeam.transform.parent.name.Substring(4));
                // The twin at the same index becomes the element to keep while the mirrored
                // container is rebuilt.
                currentBeam = mirror.GetChild(index).GetComponent<LightBeam3ELE>();
                // Both containers hold the same data object, so the twin is rebuilt with the
                // values just written.
                createBeamLightMR(lightBeam.Data, mirror, lightBeam.Data.Count, start, end, lightBeam.Data.Color, index);
            }
            else if (lightBeam.transform.parent.name.Substring(0, 1) == "R")
            {
                createBeamLightMR(currentBeam.Data, lightBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color, index);
                // "Right" has 5 characters, so "Right3" gives "3" and finds "Left3".
                mirror = left.transform.Find("Left" + lightBeam.transform.parent.name.Substring(5));
                currentBeam = mirror.GetChild(index).GetComponent<LightBeam3ELE>();
                createBeamLightML(lightBeam.Data, mirror, lightBeam.Data.Count, start, end, lightBeam.Data.Color, index);
            }
        }
        else
        {
            // Unmirrored beams rebuild only their own container.
            createBeamLight(currentBeam.Data, lightBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color);
        }
        // currentELEData is now the edited beam's data, so only beams using it regenerate their
        // cones.
        updateAngle(currentELEData);
        // Cleared so later rebuilds and copies do not reuse this beam.
        currentBeam = null;
        Change();
    }

    /// <summary>
    /// Full rebuild: removes every light under the three roots, including inactive ones, destroys
    /// all HUDs, and then creates containers again from Data.childDatas in list order.
    /// </summary>
    private void createBeamLights()
    {
        LightBeam3ELE[] eles = middle.GetComponentsInChildren<LightBeam3ELE>(true);    //删除前面已存在的灯
        for (int i = 0; i < eles.Length; i++)
        {
            RemoveElement(eles[i]);
        }
        eles = left.GetComponentsInChildren<LightBeam3ELE>(true);    //删除前面已存在的灯
        for (int i = 0; i < eles.Length; i++)
        {
            RemoveElement(eles[i]);
        }
        eles = right.GetComponentsInChildren<LightBeam3ELE>(true);    //删除前面已存在的灯
        for (int i = 0; i < eles.Length; i++)
        {
            RemoveElement(eles[i]);
        }

        // All HUDs are destroyed and the map cleared, so each new container gets a fresh HUD in
        // its create call.
        foreach (var item in Beam3Hud) Destroy(item.Value);
        Beam3Hud.Clear();
        // Counts only mirrored data, so pair numbers run 0, 1, 2... in list order and match the
        // numbers that Change and DeleteSide read back from the names.
        int countM = 0;
        foreach (var data in Data.childDatas)
        {
            if (data.isMiddle)
            {
                Transform container = GetContainer();
                container.name = "Left" + countM;
                container.SetParent(left);
                // Both sides receive the same data object and the same width-derived segment;
                // mirroring is done inside createBeamLightML and createBeamLightMR.
                createBeamLightML(data, container, data.Count, new Vector3(-data.beamLightWidth / 2, 0), new Vector3(data.beamLightWidth / 2, 0), data.Color, 0);

                container = GetContainer();
                container.name = "Right" + countM;
                container.SetParent(right);
                createBeamLightMR(data, container, data.Count, new Vector3(-data.beamLightWidth / 2, 0), new Vector3(data.beamLightWidth / 2, 0), data.Color, 0);
                countM++;
            }
            else
            {
                Transform container = GetContainer();
                container.SetParent(middle);
                createBeamLight(data, container, data.Count, new Vector3(-data.beamLightWidth / 2, 0), new Vector3(data.beamLightWidth / 2, 0), data.Color);
            }
            // Regenerates the cone radius of every Lightbeam that holds this data, covering both
            // sides of a mirrored pair.
            updateAngle(data);
        }
        // Destroys any container under the three roots that ends up with no child transforms.
        foreach (Transform left1 in left.transform)
        {
            if (left1.childCount == 0)
            {
                Destroy(left1.gameObject);
            }
        }
        foreach (Transform right1 in this.right.transform)
        {
            if (right1.childCount == 0)
            {
                Destroy(right1.gameObject);
            }
        }
        foreach (Transform middle1 in middle.transform)
        {
            if (middle1.childCount == 0)
            {
                Destroy(middle1.gameObject);
            }

        }
    }


    /// <summary>
    /// Fills a middle container with count lights, aims each one, makes sure the container has a
    /// HUD, lays the lights out with AlignTool and places the container.
    /// </summary>
    private void createBeamLight(LightBeam3ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        if (data != null)
        {
            // A null data argument keeps the previous currentELEData, and the light loop below
            // then adds nothing.
            currentELEData = data;
        }

        // Removes the old lights but keeps the beam being edited so it can be reused.
        LightBeam3ELE[] eles = container.GetComponentsInChildren<LightBeam3ELE>();    //删除前面已存在的灯
        foreach (LightBeam3ELE ele in eles)
        {
            if (ele == currentBeam)
            {
                continue;
            }
            RemoveElement(ele);
        }

        float sumAngle = 0;
        float perAngle = 0;
        float height = 0, halfLength = 0, length = 0, spacing = 0;
        bool isCurve = false;
        bool isVertical = false;

        // Index of the centre light: 2 for 5 lights, 1.5 for 4 lights, so with an even count no
        // light sits at the centre.
        float middle = (count - 1) / 2f;

        if (data != null)
        {
            // Fan mode: angles run from +wholeAngle down to -wholeAngle in equal steps. For Count
            // 5 and wholeAngle 30, perAngle is 15 and the lights get 30, 15, 0, -15, -30. A single
            // light gets angle 0.
            if (data.wholeAngle >= 0f || count <= 1)
            {
                sumAngle = data.Count > 1 ? data.wholeAngle : 0;
                perAngle = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
            }
            else if (data.wholeAngle > -89.5F)
            {
                // Curve mode, -89.5 < wholeAngle < 0: each light points along its offset from a
                // point height away from the bar centre. For width 4, count 3 and wholeAngle -45,
                // halfLength is 2, spacing 2 and height 2, so the lights get -45, 0 and 45.
                length = Vector2.Distance(start, end);
                halfLength = length / 2f;
                spacing = length / (count - 1f);
                height = halfLength / Mathf.Tan(Mathf.Deg2Rad * -data.wholeAngle);
                isCurve = true;
            }
            else
            {
                // At -89.5 or below, the tangent would give a height near zero, so the lights are
                // set flat to ±90 instead.
                isVertical = true;
            }
        }

        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightBeam3ELE ele;
                // Only the first slot takes the kept beam; every other light is fetched fresh by
                // data Id and Model.
                if (i == 0 && currentBeam != null)
                {
                    ele = currentBeam;
                }
                else
                {
                    ele = ElementManager.Get<LightBeam3ELE>(data.Id, data.Model);
                }
                ele.transform.SetParent(container.transform);

                // Every light in the container shares the same data object.
                ele.Data = currentELEData;
                ele.SetColor(currentELEData.Color);
                ele.SetIntension(currentELEData.intension);
                float angleSelf = sumAngle - perAngle * i;
                if (isCurve)
                {
                    // middle is either a whole number or ends in .5, so this test only matches the
                    // exact centre light.
                    if (Mathf.Abs(middle - i) < .1f)
                    {
                        angleSelf = 0;
                    }
                    else
                    {
                        // The outermost light, at distance halfLength, gets atan(halfLength /
                        // height) = -wholeAngle, so the edge lights reach the size of wholeAngle,
                        // with lights left of centre negative.
                        angleSelf = Mathf.Atan2(Mathf.Abs(halfLength - spacing * i), height) * Mathf.Rad2Deg;
                        angleSelf *= i < middle ? -1 : 1;
                    }
                }

                if (isVertical)
                {
                    if (Mathf.Abs(middle - i) < .1f)
                    {
                        angleSelf = 0;
                    }
                    else
                    {
                        // With an even count, no light points straight ahead; each half points to
                        // its own side.
                        angleSelf = i < middle ? -90 : 90;
                    }
                }

                // Tilts the LightPart about X by rotation first, then turns it about Y by the
                // light's own angle.
                ele.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(angleSelf, Vector3.up);
                // The twist about local forward is negated here and in createBeamLightMR, while
                // createBeamLightML uses +angleZ, which mirrors the left side.
                ele.transform.Find("LightPart").Rotate(-Vector3.forward * data.angleZ, Space.Self);

                AddElement(ele);
            }
        }
        // A HUD labelled "Beam灯" is raised 2 units, and clicking it toggles visibility of all
        // middle containers.
        if (!Beam3Hud.ContainsKey(container))
        {
            GameObject go = HudManager.instance.GetHud(container, "Beam灯");
            go.name = "Beam3Hud";
            go.transform.localPosition += new Vector3(0f, 2f, 0f);
            UIEventListener.Get(go).onClick = changeBeam;
            Beam3Hud.Add(container, go);
        }
        // Hands AlignTool the start-to-end segment, with the same euler angle at both ends.
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);


        // Every middle container has this same name, so middle containers cannot be told apart by
        // name.
        container.name = "Middle";
        // Yaw comes from hRotation and roll from vRotation negated; the left side uses the
        // opposite signs.
        container.localEulerAngles = new Vector3(0f, currentELEData.hRotation, -currentELEData.vRotation);
        this.middle.gameObject.SetActive(Data.isShowM);

        // Only the container's local position is replaced by the data position.
        Vector3 movePos = container.localPosition;
        movePos.z = currentELEData.Position.z;
        movePos.x = currentELEData.Position.x;
        movePos.y = currentELEData.Position.y;
        container.localPosition = movePos;

        // Called after every container build; it reads the first child of the current stage group,
        // so that group must already have data.
        SetPosition(StageElEGroup.current.Data.childDatas[0].Position.x, StageElEGroup.current.Data.childDatas[0].Position.y + StageElEGroup.current.Data.childDatas[0].Scale.y, StageElEGroup.current.Data.childDatas[0].Position.z);
    }

    /// <summary>
    /// Same as createBeamLight but for the left half of a mirrored pair: yaw, roll, twist and x
    /// position are mirrored and its HUD toggles the sides.
    /// </summary>
    private void createBeamLightML(LightBeam3ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color, int index)
    {
        if (data != null)
        {
            currentELEData = data;
        }

        LightBeam3ELE[] eles = container.GetComponentsInChildren<LightBeam3ELE>();    //删除前面已存在的灯
        foreach (LightBeam3ELE ele in eles)
        {
            if (ele == currentBeam)
            {
                continue;
            }
            RemoveElement(ele);
        }

        float sumAngle = 0;
        float perAngle = 0;
        float height = 0, halfLength = 0, length = 0, spacing = 0;
        bool isCurve = false;
        bool isVertical = false;

        float middle = (count - 1) / 2f;

        if (data != null)
        {
            if (data.wholeAngle >= 0f || count <= 1)
            {
                sumAngle = data.Count > 1 ? data.wholeAngle : 0;
                perAngle = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
            }
            else if (data.wholeAngle > -89.5F)
            {
                length = Vector2.Distance(start, end);
                halfLength = length / 2f;
                spacing = length / (count - 1f);
                height = halfLength / Mathf.Tan(Mathf.Deg2Rad * -data.wholeAngle);
                isCurve = true;
            }
            else
            {
                isVertical = true;
            }
        }

        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightBeam3ELE ele;
                if (i == 0 && currentBeam != null)
                {
                    ele = currentBeam;
                }
                else
                {
                    ele = ElementManager.Get<LightBeam3ELE>(data.Id, data.Model);
                }
                ele.transform.SetParent(container.transform);
                ele.Data = currentELEData;
                ele.SetColor(currentELEData.Color);
                ele.SetIntension(currentELEData.intension);
                float angleSelf = sumAngle - perAngle * i;
                if (isCurve)
                {
                    if (Mathf.Abs(middle - i) < .1f)
                    {
                        angleSelf = 0;
                    }
                    else
                    {
                        angleSelf = Mathf.Atan2(Mathf.Abs(halfLength - spacing * i), height) * Mathf.Rad2Deg;
                        angleSelf *= i < middle ? -1 : 1;
                    }
                }

                if (isVertical)
                {
                    if (Mathf.Abs(middle - i) < .1f)
                    {
                        angleSelf = 0;
                    }
                    else
                    {
                        angleSelf = i < middle ? -90 : 90;
                    }
                }
                ele.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(angleSelf, Vector3.up);
                // Positive twist, opposite to the right side, so the pair mirrors each other.
                ele.transform.Find("LightPart").Rotate(Vector3.forward * data.angleZ, Space.Self);
                AddElement(ele);
            }
        }
        if (!Beam3Hud.ContainsKey(container))
        {
            GameObject go = HudManager.instance.GetHud(container, "Beam灯");
            go.name = "Beam3Hud";
            go.transform.localPosition += new Vector3(0f, 2f, 0f);
            // Side HUDs toggle both left and right together through changeBeamS.
            UIEventListener.Get(go).onClick = changeBeamS;
            Beam3Hud.Add(container, go);
        }
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);

        // Yaw and roll have the opposite signs from the right container, which mirrors the pair.
        container.localEulerAngles = new Vector3(0f, -currentELEData.hRotation, currentELEData.vRotation);
        left.gameObject.SetActive(Data.isShowSide);

        Vector3 movePos = container.localPosition;
        movePos.z = currentELEData.Position.z;
        // Negated x places the left container opposite its right twin, which uses +x.
        movePos.x = -currentELEData.Position.x;
        movePos.y = currentELEData.Position.y;
        container.localPosition = movePos;
        SetPosition(StageElEGroup.current.Data.childDatas[0].Position.x, StageElEGroup.current.Data.childDatas[0].Position.y + StageElEGroup.current.Data.childDatas[0].Scale.y, StageElEGroup.current.Data.childDatas[0].Position.z);
    }

    /// <summary>
    /// Right half of a mirrored pair: same layout as createBeamLight but with a side HUD, and it
    /// does not rename the container.
    /// </summary>
    private void createBeamLightMR(LightBeam3ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color, int index)
    {
        if (data != null)
        {
            currentELEData = data;
        }

        LightBeam3ELE[] eles = container.GetComponentsInChildren<LightBeam3ELE>();    //删除前面已存在的灯
        foreach (LightBeam3ELE ele in eles)
        {
            if (ele == currentBeam)
            {
                continue;
            }
            RemoveElement(ele);
        }
        float sumAngle = 0;
        float perAngle = 0;
        float height = 0, halfLength = 0, length = 0, spacing = 0;
        bool isCurve = false;
        bool isVertical = false;

        float middle = (count - 1) / 2f;
        if (data != null)
        {
            if (data.wholeAngle >= 0f || count <= 1)
            {
                sumAngle = data.Count > 1 ? data.wholeAngle : 0;
                perAngle = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
            }
            else if (data.wholeAngle > -89.5F)
            {
                length = Vector2.Distance(start, end);
                halfLength = length / 2f;
                spacing = length / (count - 1f);
                height = halfLength / Mathf.Tan(Mathf.Deg2Rad * -data.wholeAngle);
                isCurve = true;
            }
            else
            {
                isVertical = true;
            }
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightBeam3ELE ele;
                if (i == 0 && currentBeam != null)
                {
                    ele = currentBeam;
                }
                else
                {
                    ele = ElementManager.Get<LightBeam3ELE>(data.Id, data.Model);
                }
                ele.transform.SetParent(container.transform);

                ele.Data = currentELEData;
                ele.SetColor(currentELEData.Color);
                ele.SetIntension(currentELEData.intension);
                float angleSelf = sumAngle - perAngle * i;
                if (isCurve)
                {
                    if (Mathf.Abs(middle - i) < .1f)
                    {
                        angleSelf = 0;
                    }
                    else
                    {
                        angleSelf = Mathf.Atan2(Mathf.Abs(halfLength - spacing * i), height) * Mathf.Rad2Deg;
                        angleSelf *= i < middle ? -1 : 1;
                    }
                }

                if (isVertical)
                {
                    if (Mathf.Abs(middle - i) < .1f)
                    {
                        angleSelf = 0;
                    }
                    else
                    {
                        angleSelf = i < middle ? -90 : 90;
                    }
                }
                ele.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(angleSelf, Vector3.up);
                // The negated twist matches createBeamLight, with createBeamLightML mirroring it.
                ele.transform.Find("LightPart").Rotate(-Vector3.forward * data.angleZ, Space.Self);
                AddElement(ele);
            }
        }
        if (!Beam3Hud.ContainsKey(container))
        {
            GameObject go = HudManager.instance.GetHud(container, "Beam灯");
            go.name = "Beam3Hud";
            go.transform.localPosition += new Vector3(0f, 2f, 0f);
            UIEventListener.Get(go).onClick = changeBeamS;
            Beam3Hud.Add(container, go);
        }
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);

        // Same orientation as a middle container; the left twin carries the mirrored signs.
        container.localEulerAngles = new Vector3(0f, currentELEData.hRotation, -currentELEData.vRotation);
        right.gameObject.SetActive(Data.isShowSide);

        Vector3 movePos = container.localPosition;
        movePos.z = currentELEData.Position.z;
        movePos.x = currentELEData.Position.x;
        movePos.y = currentELEData.Position.y;
        container.localPosition = movePos;
        SetPosition(StageElEGroup.current.Data.childDatas[0].Position.x, StageElEGroup.current.Data.childDatas[0].Position.y + StageElEGroup.current.Data.childDatas[0].Scale.y, StageElEGroup.current.Data.childDatas[0].Position.z);
    }

    /// <summary>
    /// Adds a copy of the beam's data 2 units lower; currentBeam is cleared so the full rebuild
    /// reuses nothing.
    /// </summary>
    public void CopyDown(LightBeam3ELE beamLightEle)
    {
        LightBeam3ELEData theData = beamLightEle.Data;
        Vector3 pos = theData.Position;
        pos.y -= 2f;
        LightBeam3ELEData newData = new LightBeam3ELEData(theData.Id, theData.Name, theData.Model, theData.Count, theData.Scale, pos, theData.EulerAngles, theData.Color, theData.MapPath, theData.Panel, theData.beamLightWidth, theData.hRotation, theData.vRotation, theData.rotation, theData.angle, theData.wholeAngle,theData.angleZ,theData.intension, theData.isMiddle);
        Data.childDatas.Add(newData);
        currentBeam = null;
        createBeamLights();
    }

    public void CopyUp(LightBeam3ELE beamLightEle)
    {
        LightBeam3ELEData theData = beamLightEle.Data;
        Vector3 pos = theData.Position;
        pos.y += 2f;
        LightBeam3ELEData newData = new LightBeam3ELEData(theData.Id, theData.Name, theData.Model, theData.Count, theData.Scale, pos, theData.EulerAngles, theData.Color, theData.MapPath, theData.Panel, theData.beamLightWidth, theData.hRotation, theData.vRotation, theData.rotation, theData.angle, theData.wholeAngle, theData.angleZ, theData.intension, theData.isMiddle);
        Data.childDatas.Add(newData);
        currentBeam = null;
        createBeamLights();
    }

    /// <summary>
    /// Shifts the copy by the bar width plus 2, so a bar 4 wide is copied 6 units to the left,
    /// leaving a 2-unit gap between the two bars.
    /// </summary>
    public void CopyLeft(LightBeam3ELE beamLightEle)
    {
        LightBeam3ELEData theData = beamLightEle.Data;
        Vector3 pos = theData.Position;
        pos.x -= (beamLightEle.Data.beamLightWidth) + 2;
        LightBeam3ELEData newData = new LightBeam3ELEData(theData.Id, theData.Name, theData.Model, theData.Count, theData.Scale, pos, theData.EulerAngles, theData.Color, theData.MapPath, theData.Panel, theData.beamLightWidth, theData.hRotation, theData.vRotation, theData.rotation, theData.angle, theData.wholeAngle,theData.angleZ,theData.intension, theData.isMiddle);
        Data.childDatas.Add(newData);
        currentBeam = null;
        createBeamLights();
    }

    public void CopyRight(LightBeam3ELE beamLightEle)
    {
        LightBeam3ELEData theData = beamLightEle.Data;
        Vector3 pos = theData.Position;
        pos.x += (beamLightEle.Data.beamLightWidth) + 2;
        LightBeam3ELEData newData = new LightBeam3ELEData(theData.Id, theData.Name, theData.Model, theData.Count, theData.Scale, pos, theData.EulerAngles, theData.Color, theData.MapPath, theData.Panel, theData.beamLightWidth, theData.hRotation, theData.vRotation, theData.rotation, theData.angle, theData.wholeAngle, theData.angleZ, theData.intension, theData.isMiddle);
        Data.childDatas.Add(newData);
        currentBeam = null;
        createBeamLights();
    }
    /// <summary>
    /// Copies toward negative z, 2 units in front.
    /// </summary>
    public void CopyFront(LightBeam3ELE lightBeam)
    {
        LightBeam3ELEData theData = lightBeam.Data;
        Vector3 pos = theData.Position;
        pos.z -= 2f;
        LightBeam3ELEData newData = new LightBeam3ELEData(theData.Id, theData.Name, theData.Model, theData.Count, theData.Scale, pos, theData.EulerAngles, theData.Color, theData.MapPath, theData.Panel, theData.beamLightWidth, theData.hRotation, theData.vRotation, theData.rotation, theData.angle, theData.wholeAngle, theData.angleZ, theData.intension, theData.isMiddle);
        Data.childDatas.Add(newData);
        currentBeam = null;
        createBeamLights();
    }
    /// <summary>
    /// Copies toward positive z, 2 units behind.
    /// </summary>
    public void CopyBehind(LightBeam3ELE lightBeam)
    {
        LightBeam3ELEData theData = lightBeam.Data;
        Vector3 pos = theData.Position;
        pos.z += 2f;
        LightBeam3ELEData newData = new LightBeam3ELEData(theData.Id, theData.Name, theData.Model, theData.Count, theData.Scale, pos, theData.EulerAngles, theData.Color, theData.MapPath, theData.Panel, theData.beamLightWidth, theData.hRotation, theData.vRotation, theData.rotation, theData.angle, theData.wholeAngle, theData.angleZ, theData.intension, theData.isMiddle);
        Data.childDatas.Add(newData);
        currentBeam = null;
        createBeamLights();
    }
    /// <summary>
    /// 删除中间的ligheBeam
    /// </summary>
    public void DeleteMiddle(LightBeam3ELE beamLightEle)
    {
        // Data marked cantremove makes this call do nothing.
        if (beamLightEle.Data.cantremove)
        {
            return;
        }
        // Drops the data from the group, so the next full rebuild will not recreate this
        // container.
        Data.childDatas.Remove(beamLightEle.Data);
        if (Beam3Hud.ContainsKey(beamLightEle.transform.parent))
        {
            GameObject temp = Beam3Hud[beamLightEle.transform.parent];
            Beam3Hud.Remove(beamLightEle.transform.parent);
            Destroy(temp.gameObject);
        }
        // Removes every light in the beam's container; the container transform itself stays.
        LightBeam3ELE[] eles = beamLightEle.transform.parent.GetComponentsInChildren<LightBeam3ELE>();
        foreach (LightBeam3ELE ele in eles)
        {
            RemoveElement(ele);
        }
    }

    /// <summary>
    /// Deletes both halves of a mirrored pair: the twin's HUD and lights first, then this side's.
    /// </summary>
    public void DeleteSide(LightBeam3ELE beamLightEle)
    {
        if (beamLightEle.Data.cantremove)
        {
            return;
        }
        Data.childDatas.Remove(beamLightEle.Data);
        if (beamLightEle.transform.parent.name.Substring(0, 1) == "L")
        {
            // The number after "Left" is used as a child index under right, which matches only
            // while right's children sit in the order of their numbers.
            int i = int.Parse(beamLightEle.transform.parent.name.Substring(4));

            // The twin's lights are collected before its HUD is destroyed, and then removed.
            LightBeam3ELE[] rightEles = right.GetChild(i).GetComponentsInChildren<LightBeam3ELE>();
            if (Beam3Hud.ContainsKey(right.transform.GetChild(i).transform))
            {
                GameObject temp = Beam3Hud[right.transform.GetChild(i).transform];
                Beam3Hud.Remove(right.transform.GetChild(i).transform);
                Destroy(temp.gameObject);
            }

            foreach (LightBeam3ELE ele in rightEles)
            {
                RemoveElement(ele);
            }
        }
        else
        {
            int i = int.Parse(beamLightEle.transform.parent.name.Substring(5));
            LightBeam3ELE[] leftEles = left.GetChild(i).GetComponentsInChildren<LightBeam3ELE>();
            if (Beam3Hud.ContainsKey(left.transform.GetChild(i).transform))
            {
                GameObject temp = Beam3Hud[left.transform.GetChild(i).transform];
                Beam3Hud.Remove(left.transform.GetChild(i).transform);
                Destroy(temp.gameObject);
            }

            foreach (LightBeam3ELE ele in leftEles)
            {
                RemoveElement(ele);
            }
        }

        // Clears the HUD and lights of the container that was clicked.
        if (Beam3Hud.ContainsKey(beamLightEle.transform.parent))
        {
            GameObject temp = Beam3Hud[beamLightEle.transform.parent];
            Beam3Hud.Remove(beamLightEle.transform.parent);
            Destroy(temp.gameObject);
        }
        LightBeam3ELE[] eles = beamLightEle.transform.parent.GetComponentsInChildren<LightBeam3ELE>();
        foreach (LightBeam3ELE ele in eles)
        {
            RemoveElement(ele);
        }
    }

    /// <summary>
    /// Each container is created under the group itself with a fresh AlignTool, which the create
    /// methods rely on through GetComponent.
    /// </summary>
    private Transform GetContainer()
    {
        GameObject obj = GameObject.Instantiate(containerPre, transform);
        //创建灯的容器
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.AddComponent<AlignTool>();
        return obj.transform;
    }

    /// <summary>
    /// Keys the selection by the grandparent of the selected target, which for a light is the root
    /// its container hangs under, given that the base call has set target to that element.
    /// </summary>
    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        targetKey = target.transform.parent.parent.name;
    }

    /// <summary>
    /// Clears the key that ChildSelected set.
    /// </summary>
    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);
        targetKey = string.Empty;
    }

    /// <summary>
    /// Rebuilds the cone of every Lightbeam whose owning element holds this data, setting
    /// RadiusBottom from angle; null data does nothing.
    /// </summary>
    private void updateAngle(LightBeam3ELEData beamLightELEData)
    {
        if (beamLightELEData == null)
        {
            return;
        }
        Lightbeam[] beamLights = GetComponentsInChildren<Lightbeam>();
        foreach (Lightbeam beamLight in beamLights)
        {
            // The test compares data objects, so both halves of a mirrored pair, which share one
            // data object, are updated.
            if (beamLight.GetComponentInParent<ElementBase>().Data != beamLightELEData) continue;
            beamLight.RadiusBottom = beamLightELEData.angle;
            beamLight.GenerateBeam();
        }
    }  
    /// <summary>
    /// HUD click for middle containers: flips isShowM, applies it to the roots, then tints every
    /// HUD under middle cyan with alpha 0.4 when hidden or 0.7 when shown.
    /// </summary>
    public void changeBeam(GameObject btn)
    {
        Data.isShowM = !Data.isShowM;
        // ChangeMiddle stores the already-flipped value again and runs Change, which applies it to
        // the roots.
        ChangeMiddle(Data.isShowM);
        if (Data.isShowM == false)
        {
            foreach (KeyValuePair<Transform, GameObject> item in Beam3Hud)
            {
                if (item.Key.parent == middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1,1, 0.4f);
            }
        }
        else
        {
            foreach (KeyValuePair<Transform, GameObject> item in Beam3Hud)
            {
                if (item.Key.parent == middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1,1, 0.7f);
            }
        }
    }
    /// <summary>
    /// HUD click for side containers: flips isShowSide for both sides and tints every HUD not under
    /// middle with the same 0.4 and 0.7 alphas.
    /// </summary>
    public void changeBeamS(GameObject btn)
    {
        Data.isShowSide = !Data.isShowSide;
        ChangeSide(Data.isShowSide);
        if (Data.isShowSide == false)
        {
            foreach (KeyValuePair<Transform, GameObject> item in Beam3Hud)
            {
                if (item.Key.parent != middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (KeyValuePair<Transform, GameObject> item in Beam3Hud)
            {
                if (item.Key.parent != middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0,1, 1, 0.7f);
            }
        }
    }
}
