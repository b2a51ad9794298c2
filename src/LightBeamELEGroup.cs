/*
 * Builds and edits the stage's rows of beam lights from the group's list of LightBeamELEData
 * entries. Each entry becomes either one container under middle, or a mirrored pair of containers
 * named Left{n} and Right{n} under left and right. Setting Data runs a full rebuild through
 * createBeamLights. The edit and copy methods change the data list or one entry, then rebuild.
 * Visibility depends on the group's own flags and on LightFrameELEGroup.current, and SetPosition
 * lifts the three roots to that frame group's first child height, so the frame group must be set
 * up first.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// 
/// 主灯光组,主体组,所有子组的父类，比如整体布灯，包含左右两排基础布灯
/// 
/// </summary>

public class LightBeamELEGroup : ElementGroup
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance; the buttons and the frame
    /// group reach this group through it.
    /// </summary>
    public static LightBeamELEGroup current;
    protected LightBeamELEGroupData m_Data;

    /// <summary>
    /// Prefab cloned by GetContainer for each row of beams.
    /// </summary>
    public GameObject containerPre;

    public Transform left;
    public Transform right;
    public Transform middle;

    /// <summary>
    /// Declared with new, so it hides an inherited member of the same name; createBeamLight sets
    /// its colour together with middleLeft and middleRight.
    /// </summary>
    public new Light middleLight;
    public Light middleLeft;
    public Light middleRight;

    /// <summary>
    /// Beam being edited in place. While it is set, the builders keep it out of removal and reuse
    /// it as the first item, so the selected element survives a rebuild. It is cleared after each
    /// use.
    /// </summary>
    private LightBeamELE currentBeam;
    /// <summary>
    /// Entry most recently handed to a builder; updateAngle reads it after Change(...) rebuilds,
    /// and the builders read transform values from it.
    /// </summary>
    private LightBeamELEData currentELEData;

    public static bool isShowBeamlight = true;   //控制整体布光某几行灯光渲染显示

    /// <summary>
    /// One HUD button per container, keyed by the container transform, so a container is never
    /// given a second HUD during a rebuild; deletions and full rebuilds destroy the buttons and
    /// remove their keys.
    /// </summary>
    protected Dictionary<Transform, GameObject> BeamHud = new Dictionary<Transform, GameObject>();//光效组件UI

    protected override void Awake()
    {
        // Assigned before base.Awake so that anything run from the base class can already reach
        // this instance.
        current = this;
        base.Awake();
    }

    public LightBeamELEGroupData Data
    {
        get { return m_Data; }
        set
        {
            // Stored twice: the typed field serves this class and base.Data serves ElementGroup.
            // Every assignment then rebuilds all beams from the new list.
            m_Data = value;
            base.Data = value;
            createBeamLights();
        }
    }


    // 反转灯光组中所有光束的渲染显示状态
    public void ChangeBeamLight()
    {
        // Returns before the static flag flips, so nothing toggles while no data is loaded.
        if (Data == null)
            return;
        // Without the include-inactive argument, only beams on active objects are found; hidden
        // rows keep their old renderer state.
        Lightbeam[] lights = this.GetComponentsInChildren<Lightbeam>();
        // The flag is static, so one click flips it for all instances, and the new value is then
        // applied to every beam found.
        isShowBeamlight = !isShowBeamlight;
        foreach (Lightbeam thislight in lights)
        {
            thislight.GetComponent<MeshRenderer>().enabled = isShowBeamlight;
        }
    }


    /// <summary> 改变面光源是否显示 </summary>
    public void ChangeMiddle(bool isShowMiddle)
    {
        // Storing the flag and then calling Change is the order that lets Change read the new
        // value.
        Data.isShowM = isShowMiddle;
        Change();
    }

    /// <summary>
    /// 改变  beam相关值  刷新组数据
    /// </summary>
    public override void Change()
    {
        // Each root is shown only when its own flag is on and the frame group's isShowMiddle is on
        // as well, so turning off the frame hides every beam row at once.
        left.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowMiddle);
        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowMiddle);
        middle.gameObject.SetActive(Data.isShowM && LightFrameELEGroup.current.Data.isShowMiddle);

        base.Change();

    }

    /// <summary>  改变左右整体布光 是否显示 </summary>
    public void ChangeSide(bool isShowSide)
    {
        Data.isShowSide = isShowSide;
        Change();
    }

    /// <summary>
    /// Applies edited values to one beam's data entry and rebuilds only that beam's container, plus
    /// its mirror for a side pair, keeping the edited element itself. All beams in a container
    /// share one data object, so these writes reach its siblings too.
    /// </summary>
    public void Change(LightBeamELE lightBeam, int count, float beamLightWidth, float posX, float posY, float posZ,
        float hRotation, float vRotation, float rotation, float eulerAnglesX, float angle, float wholeAngle, float angleZ,
        float intension, Color color)
    {
        lightBeam.Data.Count = count;
        lightBeam.Data.beamLightWidth = beamLightWidth;
        lightBeam.Data.Position = new Vector3(posX, posY, posZ);
        lightBeam.Data.hRotation = hRotation;
        lightBeam.Data.vRotation = vRotation;
        lightBeam.Data.rotation = rotation;
        // Only the X angle is kept; the Y and Z parts of EulerAngles are reset to zero.
        lightBeam.Data.EulerAngles = new Vector3(eulerAnglesX, 0, 0);
        lightBeam.Data.angle = angle;
        lightBeam.Data.wholeAngle = wholeAngle;
        lightBeam.Data.angleZ = angleZ;
        lightBeam.Data.intension = intension;
        lightBeam.Data.Color = color;


        // Marks the edited beam so the builders below reuse it as item 0 and do not remove it.
        currentBeam = lightBeam;
        int index = 0;
        // Finds the beam's position among its container's children; the mirrored container's beam
        // at the same position is then reused the same way.
        for (int i = 0; i < lightBeam.transform.parent.childCount; i++)
        {
            if (lightBeam.transform.parent.GetChild(i) == lightBeam.transform)
            {
                index = i;
            }
        }

        // The row runs along local X and is centred on the container: width 8 gives start (-4,0,0)
        // and end (4,0,0).
        Vector3 start = new Vector3(-currentBeam.Data.beamLightWidth / 2, 0, 0);
        Vector3 end = new Vector3(currentBeam.Data.beamLightWidth / 2, 0, 0);
        if (lightBeam.Data.isMiddle)
        {
            Transform temp;
            // The first letter of the container name tells the side. Names come from
            // createBeamLights: "Left3".Substring(4) and "Right3".Substring(5) both give "3",
            // which finds the paired container on the other side.
            if (lightBeam.transform.parent.name.Substring(0, 1) == "L")
            {

                // The left builder mirrors the entry, negating X position, Y rotation and the Z
                // tilt, while the right builder applies the values as stored.
                createBeamLightML(currentBeam.Data, lightBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color, index);

                temp = right.transform.Find("Right" + lightBeam.transform.parent.name.Substring(4));

                // currentBeam is switched to the counterpart before the second rebuild, so the
                // matching element on the other side is reused too.
                currentBeam = temp.GetChild(index).GetComponent<LightBeamELE>();
                createBeamLightMR(lightBeam.Data, temp, lightBeam.Data.Count, start, end, lightBeam.Data.Color, index);
            }
            else if (lightBeam.transform.parent.name.Substring(0, 1) == "R")
            {
                createBeamLightMR(currentBeam.Data, lightBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color, index);

                temp = left.transform.Find("Left" + lightBeam.transform.parent.name.Substring(5));

                currentBeam = temp.GetChild(index).GetComponent<LightBeamELE>();
                createBeamLightML(lightBeam.Data, temp, lightBeam.Data.Count, start, end, lightBeam.Data.Color, index);
            }
        }
        else
        {
            createBeamLight(currentBeam.Data, lightBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color);
        }
        // The last builder call left currentELEData on the edited entry, so beam radius and mesh
        // are updated for both sides of a pair.
        updateAngle(currentELEData);

        // Cleared so later rebuilds, for instance from the copy methods, create every element
        // fresh.
        currentBeam = null;

        // Visibility is applied again because the builders switch their roots on or off as they
        // go.
        Change();
    }


    /// <summary>
    /// Clears all three roots and their HUDs, then builds one container, or one mirrored pair, per
    /// entry in Data.childDatas.
    /// </summary>
    private void createBeamLights()
    {
        // Passing true also collects elements under inactive containers, so rows that are hidden
        // are cleared as well.
        LightBeamELE[] middleChildren = middle.GetComponentsInChildren<LightBeamELE>(true);
        foreach (LightBeamELE child in middleChildren)
        {
            RemoveElement(child);
        }
        LightBeamELE[] leftChildren = left.GetComponentsInChildren<LightBeamELE>(true);
        foreach (LightBeamELE child in leftChildren)
        {
            RemoveElement(child);
        }
        LightBeamELE[] rightChildren = right.GetComponentsInChildren<LightBeamELE>(true);
        foreach (LightBeamELE child in rightChildren)
        {
            RemoveElement(child);
        }

        foreach (var item in BeamHud) Destroy(item.Value);
        BeamHud.Clear();

        // Counts only mirrored pairs, so with entries [side, middle, side] the pairs get the names
        // Left0/Right0 and Left1/Right1.
        int index = 0;

        foreach (LightBeamELEData childData in Data.childDatas)
        {
            if (childData.isMiddle)
            {
                Transform containerl = GetContainer();
                containerl.name = "Left" + index;
                // The container is reparented keeping its world position, but the builder
                // overwrites its localPosition afterwards.
                containerl.SetParent(left);

                // Index 0 is passed because currentBeam is not used in a full rebuild, so every
                // element comes new from ElementManager.
                createBeamLightML(childData, containerl, childData.Count, new Vector3(-childData.beamLightWidth / 2, 0), new Vector3(childData.beamLightWidth / 2, 0), childData.Color, 0);
                Transform containerr = GetContainer();
                containerr.name = "Right" + index;
                containerr.SetParent(right);

                createBeamLightMR(childData, containerr, childData.Count, new Vector3(-childData.beamLightWidth / 2, 0), new Vector3(childData.beamLightWidth / 2, 0), childData.Color, 0);

                index++;
            }
            else
            {
                Transform container = GetContainer();
                // Middle containers are named "Middle" inside createBeamLight and are not
                // numbered.
                container.SetParent(middle);
                createBeamLight(childData, container, childData.Count, new Vector3(-childData.beamLightWidth / 2, 0), new Vector3(childData.beamLightWidth / 2, 0), childData.Color);
            }
            // Runs after each entry so the new beams get the entry's angle as their bottom radius.
            updateAngle(childData);
        }
        // Containers left with no child objects are destroyed. Unity's Destroy takes effect at the
        // end of the frame, so these loops still walk the full child lists.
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
    /// Builds one middle row: it removes the old elements except currentBeam, places Count
    /// elements, and turns each one's LightPart by a per-index angle. It then adds the HUD once,
    /// aligns and positions the container, and sets the colour of the three group lights.
    /// </summary>
    private void createBeamLight(LightBeamELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        // When data is null, the previous currentELEData stays and the loop below creates nothing,
        // but the container is still aligned from the previous entry.
        if (data != null)
            currentELEData = data;
        LightBeamELE[] childrens = container.GetComponentsInChildren<LightBeamELE>();
        foreach (LightBeamELE child in childrens)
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
        // Centre slot of the row: 2 for Count 5, 1.5 for Count 4. An even row has no beam exactly
        // at the centre.
        float middleIndex = (count - 1) / 2.0f;
        if (data != null)
        {
            // Spread mode. With Count 5 and wholeAngle 20, firstAngle is 20 and eachAngle is
            // 2*20/4 = 10, so the beams point at 20, 10, 0, -10, -20. The first branch also takes
            // count <= 1, so the fan branch never divides by count-1 = 0.
            if (data.wholeAngle >= 0 || count <= 1)
            {
                firstAngle = data.Count > 1 ? data.wholeAngle : 0;
                eachAngle = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
            }
            else if (data.wholeAngle > -89.5f)
            {
                // Fan mode for wholeAngle between -89.5 and 0. With width 8, Count 5 and
                // wholeAngle -30: len 4, spacing 2, height 4/tan30 ≈ 6.93.
                float distacneAll = Vector2.Distance(start, end);
                len = distacneAll / 2;
                distance = distacneAll / (count - 1);
                height = len / Mathf.Tan(Mathf.Deg2Rad * -data.wholeAngle);
                isFan = true;
            }
            else
            {
                // At -89.5 or below, tan would be near zero, so the row becomes straight: side
                // beams turn to ±90 and an exact centre beam stays at 0.
                isStraight = true;
            }
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightBeamELE item;
                // Only the first slot can reuse the edited beam. Every other slot gets a new
                // element from ElementManager for the entry's Id and Model.
                if (i == 0 && currentBeam != null)
                {
                    item = currentBeam;
                }
                else
                {
                    item = ElementManager.Get<LightBeamELE>(data.Id, data.Model);
                }

                item.transform.SetParent(container.transform);

                // Every element in the row shares the same data object, so edits made through one
                // beam change its whole row.
                item.Data = currentELEData;
                item.SetColor(currentELEData.Color);
                item.SetIntension(currentELEData.intension);
                // All three group lights take the colour of whichever middle entry was built last.
                middleLight.color = middleRight.color = middleLeft.color = currentELEData.Color;

                float currentAngle = firstAngle - i * eachAngle;
                if (isFan)
                {
                    // The beam in the centre slot points straight ahead, without an atan call.
                    if (Mathf.Abs(middleIndex - i) < 0.1f)
                    {
                        currentAngle = 0;
                    }
                    else
                    {
                        // Angle between the centre axis and the line from this slot to the point
                        // at distance height on that axis. In the example, slot 0 (offset 4) gives
                        // atan(4/6.93) = 30 and slot 1 (offset 2) gives about 16.1. Slots before
                        // the centre take the negative sign: -30, -16.1, 0, 16.1, 30.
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

                // Tilts by data.rotation about X, then swings by the slot angle about Y. The Z
                // roll uses -angleZ here, as in the right builder; the left builder uses +angleZ
                // to mirror it.
                item.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(currentAngle, Vector3.up);
                item.transform.Find("LightPart").Rotate(-Vector3.forward * data.angleZ, Space.Self);

                AddElement(item);
            }
        }
        // Guarded by the dictionary, so rebuilding one container from Change(...) keeps its
        // existing HUD. Middle HUDs toggle isShowM through changeBeam.
        if (!BeamHud.ContainsKey(container))
        {
            GameObject hudTemp = HudManager.instance.GetHud(container, "Beam灯");
            hudTemp.name = "BeamHud";
            hudTemp.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hudTemp).onClick = changeBeam;
            BeamHud.Add(container, hudTemp);
        }

        // Reads the AlignTool that GetContainer added and gives Realign the row segment, with both
        // end angles set to the entry's EulerAngles.
        AlignTool alignTool = container.GetComponent<AlignTool>();
        alignTool.startAngle = currentELEData.EulerAngles;
        alignTool.endAngle = currentELEData.EulerAngles;
        alignTool.Realign(start, end);
        // Middle containers are all given this same name, whatever name they had before.
        container.name = "Middle";
        // Y rotation is hRotation and Z is -vRotation; the left builder negates both to mirror the
        // row.
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, -currentELEData.vRotation);

        middle.gameObject.SetActive(Data.isShowM && LightFrameELEGroup.current.Data.isShowMiddle);

        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        pos.x = currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        // Only the three fields taken from the data change; the container keeps no offset from
        // before.
        container.localPosition = pos;

        // Called after every container, so the roots follow the frame height even when only one
        // row was rebuilt.
        SetPosition();
    }

    /// <summary>
    /// Left copy of a mirrored pair. It works like createBeamLight, but mirrors across X = 0 by
    /// negating position X, Y rotation and Z rotation and by using +angleZ. It leaves the group
    /// light colours alone and only toggles the left root.
    /// </summary>
    private void createBeamLightML(LightBeamELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color, int index)
    {
        if (data != null)
            currentELEData = data;
        LightBeamELE[] childrens = container.GetComponentsInChildren<LightBeamELE>();
        foreach (LightBeamELE child in childrens)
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
        float middleIndex = (count - 1) / 2.0f;
        if (data != null)
        {
            if (data.wholeAngle >= 0 || count <= 1)
            {
                firstAngle = data.Count > 1 ? data.wholeAngle : 0;
                eachAngle = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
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
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightBeamELE item;
                if (i == 0 && currentBeam != null)
                {
                    item = currentBeam;
                }
                else
                {
                    item = ElementManager.Get<LightBeamELE>(data.Id, data.Model);
                }

                item.transform.SetParent(container.transform);

                item.Data = currentELEData;
                item.SetColor(currentELEData.Color);
                item.SetIntension(currentELEData.intension);

                float currentAngle = firstAngle - i * eachAngle;
                if (isFan)
                {
                    if (Mathf.Abs(middleIndex - i) < 0.1f)
                    {
                        currentAngle = 0;
                    }
                    else
                    {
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

                item.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(currentAngle, Vector3.up);
                item.transform.Find("LightPart").Rotate(Vector3.forward * data.angleZ, Space.Self);

                AddElement(item);
            }
        }
        if (!BeamHud.ContainsKey(container))
        {
            GameObject hudTemp = HudManager.instance.GetHud(container, "Beam灯");
            hudTemp.name = "BeamHud";
            hudTemp.transform.localPosition += new Vector3(0, 2, 0);
            // Side HUDs toggle isShowSide through changeBeamS, which shows or hides both sides
            // together.
            UIEventListener.Get(hudTemp).onClick = changeBeamS;
            BeamHud.Add(container, hudTemp);
        }
        AlignTool alignTool = container.GetComponent<AlignTool>();
        alignTool.startAngle = currentELEData.EulerAngles;
        alignTool.endAngle = currentELEData.EulerAngles;
        alignTool.Realign(start, end);
        // Mirror of the right side's (0, hRotation, -vRotation).
        container.localEulerAngles = new Vector3(0, -currentELEData.hRotation, currentELEData.vRotation);

        left.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowMiddle);

        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        // With Position.x 5, the left container sits at -5 and its paired right container at 5.
        pos.x = -currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;

        SetPosition();
    }

    /// <summary>
    /// Right copy of a mirrored pair. It matches createBeamLight in its angle math, rotation and
    /// position but does not set the group light colours, and it only toggles the right root.
    /// </summary>
    private void createBeamLightMR(LightBeamELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color, int index)
    {
        if (data != null)
            currentELEData = data;
        LightBeamELE[] childrens = container.GetComponentsInChildren<LightBeamELE>();
        foreach (LightBeamELE child in childrens)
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
        float middleIndex = (count - 1) / 2.0f;
        if (data != null)
        {
            if (data.wholeAngle >= 0 || count <= 1)
            {
                firstAngle = data.Count > 1 ? data.wholeAngle : 0;
                eachAngle = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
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
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightBeamELE item;
                if (i == 0 && currentBeam != null)
                {
                    item = currentBeam;
                }
                else
                {
                    item = ElementManager.Get<LightBeamELE>(data.Id, data.Model);
                }

                item.transform.SetParent(container.transform);

                item.Data = currentELEData;
                item.SetColor(currentELEData.Color);
                item.SetIntension(currentELEData.intension);

                float currentAngle = firstAngle - i * eachAngle;
                if (isFan)
                {
                    if (Mathf.Abs(middleIndex - i) < 0.1f)
                    {
                        currentAngle = 0;
                    }
                    else
                    {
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

                item.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(currentAngle, Vector3.up);
                item.transform.Find("LightPart").Rotate(-Vector3.forward * data.angleZ, Space.Self);

                AddElement(item);
            }
        }
        if (!BeamHud.ContainsKey(container))
        {
            GameObject hudTemp = HudManager.instance.GetHud(container, "Beam灯");
            // Right-side HUDs get a name of their own, which differs from the left and middle
            // HUDs.
            hudTemp.name = "Beam3Hud";
            hudTemp.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hudTemp).onClick = changeBeamS;
            BeamHud.Add(container, hudTemp);
        }
        AlignTool alignTool = container.GetComponent<AlignTool>();
        alignTool.startAngle = currentELEData.EulerAngles;
        alignTool.endAngle = currentELEData.EulerAngles;
        alignTool.Realign(start, end);
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, -currentELEData.vRotation);

        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowMiddle);

        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        pos.x = currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;

        SetPosition();
    }


    /// <summary>
    /// Lifts all three roots to the Y scale of the frame group's first child, so beams sit on top
    /// of the frame; it does nothing while the frame group has no data.
    /// </summary>
    public void SetPosition()
    {
        if (LightFrameELEGroup.current.Data == null)
            return;

        middle.transform.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y);
        left.transform.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y);
        right.transform.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y);
    }


    /// <summary>
    /// Clones the entry 2 units lower and rebuilds everything from the list. The original element
    /// is not kept, because currentBeam is cleared.
    /// </summary>
    public void CopyDown(LightBeamELE beamLightEle)
    {
        LightBeamELEData beamdata = beamLightEle.Data;
        Vector3 p = beamdata.Position;
        p.y = p.y - 2;
        // The clone receives every field except cantremove, which is not among the constructor
        // arguments.
        LightBeamELEData data = new LightBeamELEData(beamdata.Id, beamdata.Name, beamdata.Model, beamdata.Count, beamdata.Scale, p, beamdata.EulerAngles, beamdata.Color,
            beamdata.MapPath, beamdata.Panel, beamdata.beamLightWidth, beamdata.hRotation, beamdata.vRotation, beamdata.rotation, beamdata.angle, beamdata.wholeAngle,
            beamdata.angleZ, beamdata.intension, beamdata.isMiddle);
        Data.childDatas.Add(data);
        currentBeam = null;
        createBeamLights();
    }

    public void CopyUp(LightBeamELE beamLightEle)
    {
        LightBeamELEData beamdata = beamLightEle.Data;
        Vector3 p = beamdata.Position;
        // Same as CopyDown, but 2 units higher.
        p.y = p.y + 2;
        LightBeamELEData data = new LightBeamELEData(beamdata.Id, beamdata.Name, beamdata.Model, beamdata.Count, beamdata.Scale, p, beamdata.EulerAngles, beamdata.Color,
            beamdata.MapPath, beamdata.Panel, beamdata.beamLightWidth, beamdata.hRotation, beamdata.vRotation, beamdata.rotation, beamdata.angle, beamdata.wholeAngle,
            beamdata.angleZ, beamdata.intension, beamdata.isMiddle);
        Data.childDatas.Add(data);
        currentBeam = null;
        createBeamLights();
    }


    /// <summary>
    /// Moves by the row width plus a gap of 2: width 8 at x 0 gives x -10. For a side pair the left
    /// container shows X negated, so that side appears to move the other way.
    /// </summary>
    public void CopyLeft(LightBeamELE beamLightEle)
    {
        LightBeamELEData beamdata = beamLightEle.Data;
        Vector3 p = beamdata.Position;
        p.x = p.x - (beamLightEle.Data.beamLightWidth + 2);
        LightBeamELEData data = new LightBeamELEData(beamdata.Id, beamdata.Name, beamdata.Model, beamdata.Count, beamdata.Scale, p, beamdata.EulerAngles, beamdata.Color,
            beamdata.MapPath, beamdata.Panel, beamdata.beamLightWidth, beamdata.hRotation, beamdata.vRotation, beamdata.rotation, beamdata.angle, beamdata.wholeAngle,
            beamdata.angleZ, beamdata.intension, beamdata.isMiddle);
        Data.childDatas.Add(data);
        currentBeam = null;
        createBeamLights();
    }
    public void CopyRight(LightBeamELE beamLightEle)
    {
        LightBeamELEData beamdata = beamLightEle.Data;
        Vector3 p = beamdata.Position;
        // Same as CopyLeft with the offset added, so width 8 at x 0 gives x 10.
        p.x = p.x + (beamLightEle.Data.beamLightWidth + 2);
        LightBeamELEData data = new LightBeamELEData(beamdata.Id, beamdata.Name, beamdata.Model, beamdata.Count, beamdata.Scale, p, beamdata.EulerAngles, beamdata.Color,
            beamdata.MapPath, beamdata.Panel, beamdata.beamLightWidth, beamdata.hRotation, beamdata.vRotation, beamdata.rotation, beamdata.angle, beamdata.wholeAngle,
            beamdata.angleZ, beamdata.intension, beamdata.isMiddle);
        Data.childDatas.Add(data);
        currentBeam = null;
        createBeamLights();
    }


    public void CopyFront(LightBeamELE lightBeam)
    {

        LightBeamELEData beamdata = lightBeam.Data;
        Vector3 p = beamdata.Position;
        // Depth copies move by a fixed 2 units on Z and ignore the row width.
        p.z = p.z - 2;
        LightBeamELEData data = new LightBeamELEData(beamdata.Id, beamdata.Name, beamdata.Model, beamdata.Count, beamdata.Scale, p, beamdata.EulerAngles, beamdata.Color,
            beamdata.MapPath, beamdata.Panel, beamdata.beamLightWidth, beamdata.hRotation, beamdata.vRotation, beamdata.rotation, beamdata.angle, beamdata.wholeAngle,
            beamdata.angleZ, beamdata.intension, beamdata.isMiddle);
        Data.childDatas.Add(data);
        currentBeam = null;
        createBeamLights();
    }
    public void CopyBehind(LightBeamELE lightBeam)
    {
        LightBeamELEData beamdata = lightBeam.Data;
        Vector3 p = beamdata.Position;
        // Same as CopyFront, but 2 units further along Z.
        p.z = p.z + 2;
        LightBeamELEData data = new LightBeamELEData(beamdata.Id, beamdata.Name, beamdata.Model, beamdata.Count, beamdata.Scale, p, beamdata.EulerAngles, beamdata.Color,
            beamdata.MapPath, beamdata.Panel, beamdata.beamLightWidth, beamdata.hRotation, beamdata.vRotation, beamdata.rotation, beamdata.angle, beamdata.wholeAngle,
            beamdata.angleZ, beamdata.intension, beamdata.isMiddle);
        Data.childDatas.Add(data);
        currentBeam = null;
        createBeamLights();
    }


    /// <summary>
    /// Removes a middle row's data, its HUD and its elements, without a full rebuild; the emptied
    /// container itself stays in place.
    /// </summary>
    public void DeleteMiddle(LightBeamELE beamLightEle)
    {
        // Protected entries are left alone with no feedback to the caller.
        if (beamLightEle.Data.cantremove)
            return;
        Data.childDatas.Remove(beamLightEle.Data);
        if (BeamHud.ContainsKey(beamLightEle.transform.parent))
        {
            GameObject temp = BeamHud[beamLightEle.transform.parent];
            BeamHud.Remove(beamLightEle.transform.parent);

            Destroy(temp.gameObject);
        }
        // Collects elements from the clicked beam's container, so the whole row goes, not only the
        // clicked beam.
        LightBeamELE[] temps = beamLightEle.transform.parent.GetComponentsInChildren<LightBeamELE>();
        foreach (LightBeamELE tempone in temps)
        {
            RemoveElement(tempone);
        }
    }

    /// <summary>
    /// Removes a mirrored pair: the data entry, then the HUD and elements of the opposite
    /// container, then those of the clicked beam's own container.
    /// </summary>
    public void DeleteSide(LightBeamELE beamLightEle)
    {
        if (beamLightEle.Data.cantremove)
            return;
        Data.childDatas.Remove(beamLightEle.Data);
        int index;
        if (beamLightEle.transform.parent.name.Substring(0, 1) == "L")
        {
            // Parses the pair number from the name ("Left2" gives 2) and uses it as a child
            // position under right, so it depends on Right{n} being child n of right.
            index = int.Parse(beamLightEle.transform.parent.name.Substring(4));
            LightBeamELE[] temps = right.GetChild(index).GetComponentsInChildren<LightBeamELE>();

            if (BeamHud.ContainsKey(right.transform.GetChild(index).transform))
            {
                GameObject temp = BeamHud[right.transform.GetChild(index).transform];
                BeamHud.Remove(right.transform.GetChild(index).transform);

                Destroy(temp.gameObject);
            }

            foreach (LightBeamELE tempone in temps)
            {
                RemoveElement(tempone);
            }
        }
        else
        {
            index = int.Parse(beamLightEle.transform.parent.name.Substring(5));
            LightBeamELE[] temps = left.GetChild(index).GetComponentsInChildren<LightBeamELE>();
            if (BeamHud.ContainsKey(left.transform.GetChild(index).transform))
            {
                GameObject temp = BeamHud[left.transform.GetChild(index).transform];
                BeamHud.Remove(left.transform.GetChild(index).transform);

                Destroy(temp.gameObject);
            }
            foreach (LightBeamELE tempone in temps)
            {
                RemoveElement(tempone);
            }
        }
        // The clicked side is cleared last, using the same steps as DeleteMiddle.
        if (BeamHud.ContainsKey(beamLightEle.transform.parent))
        {
            GameObject temp = BeamHud[beamLightEle.transform.parent];
            BeamHud.Remove(beamLightEle.transform.parent);

            Destroy(temp.gameObject);
        }
        LightBeamELE[] temps2 = beamLightEle.transform.parent.GetComponentsInChildren<LightBeamELE>();
        foreach (LightBeamELE tempone in temps2)
        {
            RemoveElement(tempone);
        }


    }

    /// <summary>
    /// Instantiates the row prefab under this group with reset position and scale, and adds the
    /// AlignTool the builders read. Callers reparent it afterwards.
    /// </summary>
    private Transform GetContainer()
    {
        GameObject container = Instantiate(containerPre, transform);
        container.transform.localPosition = Vector3.zero;
        container.transform.localScale = Vector3.one;
        container.AddComponent<AlignTool>();
        return container.transform;
    }

    /// <summary>
    /// Records the name of the selected target's grandparent: for a beam, that is the root (left,
    /// right or middle) above its container.
    /// </summary>
    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        targetKey = target.transform.parent.parent.name;
    }

    protected override void ChildUnselect(ElementBase element)
    {

        base.ChildUnselect(element);
        // Clears the key so no root stays marked after deselection.
        targetKey = string.Empty;
    }
    /// <summary>
    /// 改变角度宽度等
    /// </summary>
    private void updateAngle(LightBeamELEData beamLightELEData)
    {
        if (beamLightELEData == null)
            return;
        // Walks every active beam under the group and only touches those whose nearest ElementBase
        // shares this exact data object (a reference match), which covers both sides of a pair.
        Lightbeam[] lights = this.GetComponentsInChildren<Lightbeam>();
        foreach (Lightbeam thislight in lights)
        {
            if (thislight.GetComponentInParent<ElementBase>().Data != beamLightELEData) continue;
            // The entry's angle is used as the beam's bottom radius, and the mesh is then rebuilt.
            thislight.RadiusBottom = beamLightELEData.angle;
            thislight.GenerateBeam();
        }
    }

    public void changeBeam(GameObject btn)
    {
        // The flag is flipped here, and ChangeMiddle stores the same value again before calling
        // Change.
        Data.isShowM = !Data.isShowM;
        ChangeMiddle(Data.isShowM);
        // Dims the middle HUDs to alpha 0.4 when the rows are hidden and brightens them to 0.7
        // when shown; side HUDs are recognised by having a parent other than middle.
        if (!Data.isShowM)
            foreach (KeyValuePair<Transform, GameObject> childb in BeamHud)
            {
                if (childb.Key.parent == middle) childb.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        else
            foreach (KeyValuePair<Transform, GameObject> childb in BeamHud)
            {
                if (childb.Key.parent == middle) childb.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
    }
    /// <summary>
    /// Side counterpart of changeBeam: it toggles isShowSide for both side roots at once and
    /// recolours every HUD not under middle.
    /// </summary>
    public void changeBeamS(GameObject btn)
    {
        Data.isShowSide = !Data.isShowSide;
        ChangeSide(Data.isShowSide);
        if (!Data.isShowSide)
            foreach (KeyValuePair<Transform, GameObject> childb in BeamHud)
            {
                if (childb.Key.parent != middle) childb.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        else
            foreach (KeyValuePair<Transform, GameObject> childb in BeamHud)
            {
                if (childb.Key.parent != middle) childb.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
    }

}
