/*
 * Builds and edits groups of beam-light elements in three holders: a middle holder for single
 * rows, and left and right holders for mirrored pairs. Assigning Data rebuilds everything from its
 * list of child data: each entry gets a container from GetContainer, its beams are placed and
 * angled by one of three create methods, and each container gets one HUD button. The edit, copy
 * and delete methods change that list or one container and then rebuild. Visibility and holder
 * placement also depend on the static LightFrameELEGroup.current, which must be set before any
 * build or Change call. The fields currentBeam and currentELEData carry state between a caller and
 * the create methods during one rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightBeam2ELEGroup : ElementGroup
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other code reaches through
    /// this field.
    /// </summary>
    public static LightBeam2ELEGroup current;

    /// <summary>
    /// Static, so one toggle state is shared by every instance and persists across rebuilds; starts
    /// true, so beams are first drawn visible.
    /// </summary>
    public static bool isShowBeamlight = true;


    protected override void Awake()
    {
        // Assigned before base.Awake so the static reference is already in place while the base
        // class initializes.
        current = this;
        base.Awake();
    }
    /// <summary>
    /// Typed copy of the group data; the setter also hands the same object to base.Data, so both
    /// views stay on one instance.
    /// </summary>
    protected LightBeam2ELEGroupData m_Data;
    public LightBeam2ELEGroupData Data
    {
        get { return m_Data; }
        // Every assignment, even of the same object, tears down all beam elements and HUDs and
        // rebuilds them from childDatas.
        set
        {
            m_Data = value;
            base.Data = value;
            createBeamLights();
        }
    }
    /// <summary>
    /// Does nothing when no data is assigned; otherwise flips the shared flag and applies it to the
    /// MeshRenderer of every Lightbeam below this object, in all three holders.
    /// </summary>
    public void ChangeBeamLight()
    {
        if (Data == null)
        {
            return;
        }
        isShowBeamlight = !isShowBeamlight;
        // Only beams that exist now are changed; beams created by a later rebuild are not given
        // the flag here.
        Lightbeam[] beams= GetComponentsInChildren<Lightbeam>();
        foreach(Lightbeam beam in beams)
        {
            beam.GetComponent<MeshRenderer>().enabled = isShowBeamlight;
        }


    }
    
    /// <summary>
    /// containerPre is the prefab cloned by GetContainer; left, right and middle are the holders
    /// the containers are parented under; fontLight takes its color from the data of middle-holder
    /// beams.
    /// </summary>
    public GameObject containerPre;
    public Transform left;
    public Transform right;
    public Transform middle;
    public Light fontLight;
    /// <summary>
    /// Stores the flag on the group data and reapplies visibility through Change.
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
    /// A holder is shown only if its own flag is set and the frame group's front flag is on, so
    /// turning the front off hides all three holders whatever isShowM and isShowSide say.
    /// </summary>
    public override void Change()
    {
        middle.gameObject.SetActive(Data.isShowM&& LightFrameELEGroup.current.Data.isShowFront);
        left.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront);
        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront);
        base.Change();
    }
    /// <summary>
    /// One HUD button per container, keyed by the container's transform. The create methods add a
    /// button only when none exists, so rebuilding a container keeps its button; createBeamLights
    /// destroys and clears them all.
    /// </summary>
    protected Dictionary<Transform, GameObject> Beam2Hud = new Dictionary<Transform, GameObject>();


    /// <summary>
    /// Writes the edited values into the beam's data and rebuilds only that beam's container, and
    /// for a mirrored pair also the matching container on the other side. Both sides share one data
    /// object, so one write updates both.
    /// </summary>
    public void Change(LightBeam2ELE lightBeam, int count, float beamLightWidth, float posX, float posY, float posZ, float hRotation, float vRotation, float rotation, float eulerAnglesX, float angle, float wholeAngle, float angleZ, float intension, Color color)
    {
        lightBeam.Data.Count = count;
        lightBeam.Data.beamLightWidth = beamLightWidth;

        lightBeam.Data.Position = new Vector3(posX, posY, posZ);
        lightBeam.Data.hRotation = hRotation;
        lightBeam.Data.vRotation = vRotation;

        lightBeam.Data.rotation = rotation;
        // Only the X angle comes from the caller; Y and Z of EulerAngles are always reset to 0.
        lightBeam.Data.EulerAngles = new Vector3(eulerAnglesX, 0, 0);
        lightBeam.Data.angle = angle;
        lightBeam.Data.wholeAngle = wholeAngle;
        lightBeam.Data.angleZ = angleZ;
        lightBeam.Data.intension = intension;
        lightBeam.Data.Color = color;
        // currentBeam makes the create methods keep this element instead of removing it; it is
        // reused as the first beam of the rebuilt row.
        currentBeam = lightBeam;
        int index = 0;
        // Finds the beam's sibling index in its container. The mirrored container is assumed to
        // hold its counterpart at the same index.
        for (int i = 0; i < currentBeam.transform.parent.childCount; i++)
        {
            if (currentBeam.transform.parent.GetChild(i)==currentBeam.transform)
            {
                index = i;
            }
        }
        // The row is spread symmetrically about the container origin; for example, a width of 4
        // gives start (-2,0) and end (2,0).
        Vector3 start = new Vector3(-currentBeam.Data.beamLightWidth / 2, 0);
        Vector3 end = new Vector3(currentBeam.Data.beamLightWidth / 2, 0);
        if (lightBeam.Data.isMiddle)
        {
            Transform mirror;
            // Mirrored containers are named "Left"+n or "Right"+n, so the first letter picks the
            // side. The suffix after the 4 or 5 letter prefix is the pair number n, used to find
            // the counterpart.
            if (currentBeam.transform.parent.name.Substring(0, 1) == "L")
            {
                createBeamLightML(currentBeam.Data, currentBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color, index);
                     mirror = right.transform.Find("Right" + currentBeam.transform.parent.name.Substring(4));
                // The counterpart element becomes the one to keep, while lightBeam.Data, the
                // shared data, is passed to rebuild that side.
                currentBeam = mirror.GetChild(index).GetComponent<LightBeam2ELE>();
                     createBeamLightMR(lightBeam.Data, mirror, lightBeam.Data.Count, start, end, lightBeam.Data.Color,index);
            }
            else if (currentBeam.transform.parent.name.Substring(0, 1) == "R")
            {
                createBeamLightMR(currentBeam.Data, currentBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color, index);
                mirror = left.transform.Find("Left" + currentBeam.transform.parent.name.Substring(5));

                currentBeam = mirror.GetChild(index).GetComponent<LightBeam2ELE>();

              
                createBeamLightML(lightBeam.Data, mirror, lightBeam.Data.Count, start, end, lightBeam.Data.Color, index);
            }
        }
        else
        {
            // Entries without isMiddle live in single containers under middle and have no
            // counterpart.
            createBeamLight(currentBeam.Data, currentBeam.transform.parent, currentBeam.Data.Count, start, end, currentBeam.Data.Color);
        }
        // currentELEData is the data of the last container rebuilt, which here is always
        // lightBeam.Data, so the beam radius is refreshed for every element sharing it.
        updateAngle(currentELEData);
        // Cleared so later rebuilds remove every existing element, including this one.
        currentBeam = null;
        Change();
    }
    /// <summary>
    /// Element to keep during the next create call. Null means every element in the container is
    /// removed and recreated.
    /// </summary>
    LightBeam2ELE currentBeam;
    /// <summary>
    /// Data of the most recent create call, read by the create methods after their loop and by
    /// Change through updateAngle.
    /// </summary>
    LightBeam2ELEData currentELEData;

    /// <summary>
    /// Full rebuild from the group data. All elements in the three holders are removed and all HUDs
    /// destroyed, then each child data entry is built in turn. Containers left without children are
    /// destroyed at the end.
    /// </summary>
    void createBeamLights()
    {

        // The true argument includes inactive objects, so elements in hidden holders are removed
        // as well.
        LightBeam2ELE[] lightBeamEles = middle.GetComponentsInChildren<LightBeam2ELE>(true);
        foreach (LightBeam2ELE lightBeamEle in lightBeamEles)
        {
            RemoveElement(lightBeamEle);
        }
        LightBeam2ELE[] lightBeamlEles = left.GetComponentsInChildren<LightBeam2ELE>(true);
        foreach (LightBeam2ELE lightBeamlEle in lightBeamlEles)
        {
            RemoveElement(lightBeamlEle);
        }
        LightBeam2ELE[] lightBeamrEles = right.GetComponentsInChildren<LightBeam2ELE>(true);
        foreach (LightBeam2ELE lightBeamrEle in lightBeamrEles)
        {
            RemoveElement(lightBeamrEle);

        }
        foreach (var item in Beam2Hud) Destroy(item.Value);
        Beam2Hud.Clear();
        // Counts mirrored entries only, so the pairs are named Left0/Right0, Left1/Right1 and so
        // on, in list order. DeleteSide and Change rely on these numbers.
        int index=0;
        foreach (LightBeam2ELEData beamLightELEData in Data.childDatas)
        {
            // An entry with isMiddle set is built twice, once under left and once under right,
            // from the same data object. This is why editing or deleting one side affects both.
            if (beamLightELEData.isMiddle)
            {
                Transform container = GetContainer();
                // Named before building, because createBeamLightML and createBeamLightMR keep the
                // name that Change later parses. createBeamLight overwrites the name with
                // "Middle".
                container.name = "Left" + index;
                container.SetParent(left);
                Vector3 start = new Vector3(-beamLightELEData.beamLightWidth / 2, 0);
                Vector3 end = new Vector3(beamLightELEData.beamLightWidth / 2, 0);
               
                // Called with currentBeam normally null, so nothing in the fresh container is kept
                // and index 0 plays no part in the layout.
                createBeamLightML(beamLightELEData, container, beamLightELEData.Count, start, end, beamLightELEData.Color, 0);



             Transform   containerr = GetContainer();

                containerr.name = "Right" + index;
                containerr.SetParent(right);
                Vector3 startr = new Vector3(-beamLightELEData.beamLightWidth / 2, 0);
                Vector3 endr = new Vector3(beamLightELEData.beamLightWidth / 2, 0);
               
                createBeamLightMR(beamLightELEData, containerr, beamLightELEData.Count, startr, endr, beamLightELEData.Color, 0);
                index++;
            }
            else
            {
                Transform container = GetContainer();
                container.SetParent(middle);
                Vector3 start = new Vector3(-beamLightELEData.beamLightWidth / 2, 0);
                Vector3 end = new Vector3(beamLightELEData.beamLightWidth / 2, 0);
               
                createBeamLight(beamLightELEData, container, beamLightELEData.Count, start, end, beamLightELEData.Color);
            }
                
            // Sets the beam radius for every Lightbeam whose element carries this entry's data,
            // covering both sides of a pair.
            updateAngle(beamLightELEData);
        }
        // Old containers whose elements were removed have no children left and are destroyed here.
        // Unity defers Destroy to the end of the frame, so iterating the children while destroying
        // them does not skip any.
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
    /// Lays out count beams in a middle-holder container: it clears the container, creates or
    /// reuses the elements, sets each beam's yaw from wholeAngle, and then aligns, rotates and
    /// positions the container. A null data still clears the container and recomputes the holder
    /// positions, but it needs an earlier currentELEData for the alignment step.
    /// </summary>
    void createBeamLight(LightBeam2ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        // Skips currentBeam so the element being edited survives; every other element is removed
        // before the row is rebuilt.
        LightBeam2ELE[] lightBeamEles = container.GetComponentsInChildren<LightBeam2ELE>();
        foreach (LightBeam2ELE lightBeamEle in lightBeamEles)
        {
            if (lightBeamEle == currentBeam)
            {
                continue;
            }
            RemoveElement(lightBeamEle);
        }
        float wholeStartAngle = 0;
        float angleOffset = 0;
        float width = 0, halfWidth = 0, spacing = 0;
        bool isFan = false,isStraight=false;
        if (data != null)
        {
            // Zero or positive wholeAngle gives an even spread from +wholeAngle down to
            // -wholeAngle. For example, wholeAngle 30 with Count 3 gives a start of 30 and a step
            // of 30, so the beams face 30, 0 and -30.
            if (data.wholeAngle >= 0 || count <= 1)
            {
                // With one beam the start is 0, and the step is never applied because index is 0,
                // so a single beam faces straight ahead.
                wholeStartAngle = data.Count > 1 ? data.wholeAngle : 0;
                angleOffset = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
            }
            else
            {
                // A negative wholeAngle with several beams aims the beams at one point. At -89.5
                // or below they point fully sideways instead.
                if (data.wholeAngle <= -89.5f)
                {
                    isStraight=true;
                }
                else
                {
                    // width is reused. First it is the row length; then it becomes the distance to
                    // the point the beams meet, halfWidth / tan(-wholeAngle). For example, a row
                    // of 4 at -45 gives halfWidth 2, spacing 2 and a distance of 2.
                    width = Vector2.Distance(start, end);
                    halfWidth = width / 2;
                    spacing = width / (count - 1);
                    width = halfWidth / Mathf.Tan(-data.wholeAngle * Mathf.Deg2Rad);
                    isFan = true;
                }
            }
        }
        // The fractional middle index lets an odd count have a centre beam. With count 3 it is 1;
        // with count 4 it is 1.5, and no beam is centred.
        float middleIndex = (count - 1) / 2f;
        for (int index = 0; index < count; index++)
        {
            if (data != null)
            {
                LightBeam2ELE lightBeamEle;
                // Only the first slot can reuse the kept element; every other slot gets a new
                // element from ElementManager.
                if (index == 0 && currentBeam != null)
                {
                    lightBeamEle = currentBeam;
                }
                else
                {
                    lightBeamEle = ElementManager.Get<LightBeam2ELE>(data.Id, data.Model);
                }
                lightBeamEle.transform.SetParent(container.transform);
                // currentELEData is set from data above, so every beam in the row shares the same
                // data object.
                lightBeamEle.Data = currentELEData;
                lightBeamEle.SetColor(currentELEData.Color);
                lightBeamEle.SetIntension(currentELEData.intension);
                // Only the middle-holder builder sets fontLight, so it takes the color of the last
                // middle row built.
                fontLight.color= currentELEData.Color;
                float y = wholeStartAngle - index * angleOffset;
                if (isFan)
                {
                    if (Mathf.Abs(middleIndex - index) < 0.1f)
                    {
                        y = 0;
                    }
                    else
                    {
                        // Yaw is the angle to the meeting point from this beam's offset from
                        // centre. With the numbers above, index 0 gives atan2(2,2) = 45, negated
                        // to -45 on the left half; index 2 gives +45.
                        y = Mathf.Atan2(Mathf.Abs(halfWidth - spacing * index), width) * Mathf.Rad2Deg;
                        y *= index < middleIndex ? -1 : 1;
                      
                        
                    }
                }
                if (isStraight)
                {
                    if (Mathf.Abs(middleIndex - index) < 0.1f)
                    {
                        y = 0;
                    }
                    else
                    {
                        // Straight mode: beams left of centre point at -90 and beams right of it
                        // at +90. With count 4 that is -90, -90, 90, 90.
                        y = index < middleIndex ? -90 : 90;
                    }
                }
                // Pitch by data.rotation about X, then yaw about the rotated up axis. The child
                // named "LightPart" must exist in the element model.
                lightBeamEle.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(y, Vector3.up);

                // Roll by angleZ about world forward. The middle and right builders use -angleZ;
                // the left builder uses +angleZ, which mirrors it.
                lightBeamEle.transform.Find("LightPart").Rotate(-Vector3.forward * data.angleZ, Space.World);

                AddElement(lightBeamEle);
            }
        }
        // A container gets its HUD button once. The button is offset 2 units up and toggles the
        // middle holder's visibility.
        if (!Beam2Hud.ContainsKey(container))
        {
            GameObject hudgo = HudManager.instance.GetHud(container, "Beam灯");
            hudgo.name = "Beam2Hud";
            hudgo.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hudgo).onClick = changeBeam;
            Beam2Hud.Add(container, hudgo);
        }
        // The AlignTool is added by GetContainer, so the container must come from there.
        // EulerAngles is given as both start and end angle, so every beam in the row gets the same
        // tilt.
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        // The name is overwritten for middle containers, so every middle container ends up named
        // "Middle".
        container.name = "Middle";
        // The container turns by hRotation about Y and by -vRotation about Z. The left builder
        // negates both to mirror the pose.
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, -currentELEData.vRotation);
        middle.gameObject.SetActive(Data.isShowM && LightFrameELEGroup.current.Data.isShowFront);

        // The container's local position is set to the data position in the holder's space. This
        // is where the copy offsets take effect.
        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        pos.x = currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;
        // Repositions all three holders after each container, so the rows follow the frame's
        // current size.
        SetPosition();
       
        
    }
    /// <summary>
    /// Left-side copy of createBeamLight for mirrored entries. Everything matches except the
    /// mirroring across X: the container position x, the hRotation and vRotation signs and the roll
    /// direction are flipped, and the HUD button toggles the side holders. The container name is
    /// left unchanged.
    /// </summary>
    void createBeamLightML(LightBeam2ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color, int index)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        LightBeam2ELE[] lightBeamEles = container.GetComponentsInChildren<LightBeam2ELE>();
        foreach (LightBeam2ELE lightBeamEle in lightBeamEles)
        {
            if (lightBeamEle == currentBeam)
            {
                continue;
            }
            RemoveElement(lightBeamEle);
        }
        float wholeStartAngle = 0;
        float angleOffset = 0;
        float width = 0, halfWidth = 0, spacing = 0;
        bool isFan = false, isStraight = false;
        if (data != null)
        {
            if (data.wholeAngle >= 0 || count <= 1)
            {
                wholeStartAngle = data.Count > 1 ? data.wholeAngle : 0;
                angleOffset = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
            }
            else
            {
                if (data.wholeAngle <= -89.5f)
                {
                    isStraight = true;
                }
                else
                {
                    width = Vector2.Distance(start, end);
                    halfWidth = width / 2;
                    spacing = width / (count - 1);
                    width = halfWidth / Mathf.Tan(-data.wholeAngle * Mathf.Deg2Rad);
                    isFan = true;
                }
            }
        }
        float middleIndex = (count - 1) / 2f;
        for (int cindex = 0; cindex < count; cindex++)
        {
            if (data != null)
            {
                LightBeam2ELE lightBeamEle;
                if (cindex == 0 && currentBeam != null)
                {
                    lightBeamEle = currentBeam;
                }
                else
                {
                    lightBeamEle = ElementManager.Get<LightBeam2ELE>(data.Id, data.Model);
                }
                lightBeamEle.transform.SetParent(container.transform);
                lightBeamEle.Data = currentELEData;
                lightBeamEle.SetColor(currentELEData.Color);
                lightBeamEle.SetIntension(currentELEData.intension);
                float y = wholeStartAngle - cindex * angleOffset;
                if (isFan)
                {
                    if (Mathf.Abs(middleIndex - cindex) < 0.1f)
                    {
                        y = 0;
                    }
                    else
                    {
                        y = Mathf.Atan2(Mathf.Abs(halfWidth - spacing * cindex), width) * Mathf.Rad2Deg;
                        y *= cindex < middleIndex ? -1 : 1;
                      
                    }
                }
                if (isStraight)
                {
                    if (Mathf.Abs(middleIndex - cindex) < 0.1f)
                    {
                        y = 0;
                    }
                    else
                    {
                        y = cindex < middleIndex ? -90 : 90;
                    }
                }
                // Same pitch and yaw as the other sides; the yaw itself is not negated, so a fan
                // keeps the same index order on both sides.
                lightBeamEle.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(y, Vector3.up);

                lightBeamEle.transform.Find("LightPart").Rotate(Vector3.forward * data.angleZ, Space.World);

                AddElement(lightBeamEle);
            }
        }
        if (!Beam2Hud.ContainsKey(container))
        {
            GameObject hudgo = HudManager.instance.GetHud(container, "Beam灯");
            hudgo.name = "Beam2Hud";
            hudgo.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hudgo).onClick = changeBeamS;
            Beam2Hud.Add(container, hudgo);
        }
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        // Negating both angles, together with x below, makes this container mirror its right-side
        // twin across the YZ plane.
        container.localEulerAngles = new Vector3(0, -currentELEData.hRotation, currentELEData.vRotation);
        left.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront);

        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        // For example, an entry at x = 3 sits at x = 3 in its right container and at x = -3 here.
        pos.x = -currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;
        SetPosition();
        
    }
    /// <summary>
    /// Right-side builder for mirrored entries. It uses the data's pose unchanged, like
    /// createBeamLight, but toggles the side holders instead of the middle one and keeps the
    /// container's Right name.
    /// </summary>
    void createBeamLightMR(LightBeam2ELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color, int index)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        LightBeam2ELE[] lightBeamEles = container.GetComponentsInChildren<LightBeam2ELE>();
        foreach (LightBeam2ELE lightBeamEle in lightBeamEles)
        {
            if (lightBeamEle == currentBeam)
            {
                continue;
            }
            RemoveElement(lightBeamEle);
        }
        float wholeStartAngle = 0;
        float angleOffset = 0;
        float width = 0, halfWidth = 0, spacing = 0;
        bool isFan = false, isStraight = false;
        if (data != null)
        {
            if (data.wholeAngle >= 0 || count <= 1)
            {
                wholeStartAngle = data.Count > 1 ? data.wholeAngle : 0;
                angleOffset = data.Count > 1 ? 2 * data.wholeAngle / (data.Count - 1) : data.wholeAngle;
            }
            else
            {
                if (data.wholeAngle <= -89.5f)
                {
                    isStraight = true;
                }
                else
                {
                    width = Vector2.Distance(start, end);
                    halfWidth = width / 2;
                    spacing = width / (count - 1);
                    width = halfWidth / Mathf.Tan(-data.wholeAngle * Mathf.Deg2Rad);
                    isFan = true;
                }
            }
        }
        float middleIndex = (count - 1) / 2f;
        for (int cindex = 0; cindex < count; cindex++)
        {
            if (data != null)
            {
                LightBeam2ELE lightBeamEle;
                if (cindex == 0 && currentBeam != null)
                {
                    lightBeamEle = currentBeam;
                }
                else
                {
                    lightBeamEle = ElementManager.Get<LightBeam2ELE>(data.Id, data.Model);
                }
                lightBeamEle.transform.SetParent(container.transform);
                lightBeamEle.Data = currentELEData;
                lightBeamEle.SetColor(currentELEData.Color);
                lightBeamEle.SetIntension(currentELEData.intension);
                float y = wholeStartAngle - cindex * angleOffset;
                if (isFan)
                {
                    if (Mathf.Abs(middleIndex - cindex) < 0.1f)
                    {
                        y = 0;
                    }
                    else
                    {
                        y = Mathf.Atan2(Mathf.Abs(halfWidth - spacing * cindex), width) * Mathf.Rad2Deg;
                        y *= cindex < middleIndex ? -1 : 1;
                    }
                }
                if (isStraight)
                {
                    if (Mathf.Abs(middleIndex - cindex) < 0.1f)
                    {
                        y = 0;
                    }
                    else
                    {
                        y = cindex < middleIndex ? -90 : 90;
                    }
                }
                lightBeamEle.transform.Find("LightPart").localRotation = Quaternion.AngleAxis(data.rotation, Vector3.right) * Quaternion.AngleAxis(y, Vector3.up);

                lightBeamEle.transform.Find("LightPart").Rotate(-Vector3.forward * data.angleZ, Space.World);

                AddElement(lightBeamEle);
            }
        }
        if (!Beam2Hud.ContainsKey(container))
        {
            GameObject hudgo = HudManager.instance.GetHud(container, "Beam灯");
            hudgo.name = "Beam2Hud";
            hudgo.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hudgo).onClick = changeBeamS;
            Beam2Hud.Add(container, hudgo);
        }
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        // Same signs as the middle builder; only the left builder negates them.
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, -currentELEData.vRotation);
        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowFront);

        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        pos.x = currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;
        SetPosition();
    }
   
    /// <summary>
    /// Puts all three holders at the same local point taken from the frame group: y is the first
    /// frame child's scale y minus 1, and z is 0.7 minus frontPosZ. The frame data must have at
    /// least one child.
    /// </summary>
    public void SetPosition()
    {
        middle.localPosition = new Vector3(0 , LightFrameELEGroup.current.Data.childDatas[0].Scale.y-1, -LightFrameELEGroup.current.Data.frontPosZ + 0.7f);
        left.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 1, -LightFrameELEGroup.current.Data.frontPosZ + 0.7f);
        right.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y - 1, -LightFrameELEGroup.current.Data.frontPosZ + 0.7f);
    }

    /// <summary>
    /// Adds a copy of the beam's data 2 units lower and rebuilds everything. Mirrored entries keep
    /// isMiddle, so the copy is built as a new pair.
    /// </summary>
    public void CopyDown(LightBeam2ELE beamLightEle)
    {
        LightBeam2ELEData original = beamLightEle.Data;
        Vector3 position = original.Position;
        position.y -= 2;
        LightBeam2ELEData newData = new LightBeam2ELEData(original.Id, original.Name, original.Model, original.Count, original.Scale, position
            , original.EulerAngles, original.Color, original.MapPath, original.Panel
            , original.beamLightWidth, original.hRotation, original.vRotation, original.rotation, original.angle, original.wholeAngle, original.angleZ, original.intension,original.isMiddle);
        Data.childDatas.Add(newData);

        currentBeam = null;
        createBeamLights();
    }
    public void CopyUp(LightBeam2ELE beamLightEle)
    {
        LightBeam2ELEData original = beamLightEle.Data;
        Vector3 position = original.Position;
        position.y += 2;
        LightBeam2ELEData newData = new LightBeam2ELEData(original.Id, original.Name, original.Model, original.Count, original.Scale, position
            , original.EulerAngles, original.Color, original.MapPath, original.Panel
            , original.beamLightWidth, original.hRotation, original.vRotation, original.rotation, original.angle, original.wholeAngle, original.angleZ, original.intension, original.isMiddle);
        Data.childDatas.Add(newData);

        currentBeam = null;
        createBeamLights();
    }
    public void CopyLeft(LightBeam2ELE beamLightEle)
    {
        LightBeam2ELEData original = beamLightEle.Data;
        Vector3 position = original.Position;
        // The copy moves by one row width plus 2, so rows don't overlap; for example, width 4 at x
        // = 0 gives the copy x = -6.
        position.x -= beamLightEle.Data.beamLightWidth + 2;
        //原位置移动
        LightBeam2ELEData newData = new LightBeam2ELEData(original.Id, original.Name, original.Model, original.Count, original.Scale, position
            , original.EulerAngles, original.Color, original.MapPath, original.Panel
            , original.beamLightWidth, original.hRotation, original.vRotation, original.rotation, original.angle, original.wholeAngle, original.angleZ, original.intension, original.isMiddle);
        Data.childDatas.Add(newData);
        currentBeam = null;
        createBeamLights();
    }

    public void CopyRight(LightBeam2ELE beamLightEle)
    {
        LightBeam2ELEData original = beamLightEle.Data;
        Vector3 position = original.Position;
        position.x += beamLightEle.Data.beamLightWidth + 2;
        LightBeam2ELEData newData = new LightBeam2ELEData(original.Id, original.Name, original.Model, original.Count, original.Scale, position
            , original.EulerAngles, original.Color, original.MapPath, original.Panel
            , original.beamLightWidth, original.hRotation, original.vRotation, original.rotation, original.angle, original.wholeAngle, original.angleZ, original.intension, original.isMiddle);
        Data.childDatas.Add(newData);

        currentBeam = null;
        createBeamLights();
    }

    public void CopyFront(LightBeam2ELE lightBeam)
    {
        LightBeam2ELEData original = lightBeam.Data;
        Vector3 position = original.Position;
        // The Z offset is applied in the holders' local space, like the other copy offsets.
        position.z -= 2;
        LightBeam2ELEData newData = new LightBeam2ELEData(original.Id, original.Name, original.Model, original.Count, original.Scale, position
            , original.EulerAngles, original.Color, original.MapPath, original.Panel
            , original.beamLightWidth, original.hRotation, original.vRotation, original.rotation, original.angle, original.wholeAngle, original.angleZ, original.intension,original.isMiddle);
        Data.childDatas.Add(newData);

        currentBeam = null;
        createBeamLights();
    }
    public void CopyBehind(LightBeam2ELE lightBeam)
    {
        LightBeam2ELEData original = lightBeam.Data;
        Vector3 position = original.Position;
        position.z += 2;
        LightBeam2ELEData newData = new LightBeam2ELEData(original.Id, original.Name, original.Model, original.Count, original.Scale, position
            , original.EulerAngles, original.Color, original.MapPath, original.Panel
            , original.beamLightWidth, original.hRotation, original.vRotation, original.rotation, original.angle, original.wholeAngle, original.angleZ, original.intension, original.isMiddle);
        Data.childDatas.Add(newData);

        currentBeam = null;
        createBeamLights();
    }


    /// <summary>
    /// Deletes a middle row: drops its data, destroys its container's HUD button and removes the
    /// row's elements. Data marked cantremove is ignored. No full rebuild follows; createBeamLights
    /// clears the empty container on the next rebuild.
    /// </summary>
    public void DeleteMiddle(LightBeam2ELE beamLightEle)
    {
        if (beamLightEle.Data.cantremove)
            return;
        Data.childDatas.Remove(beamLightEle.Data);
        if (Beam2Hud.ContainsKey(beamLightEle.transform.parent))
        {
            GameObject hudgo = Beam2Hud[beamLightEle.transform.parent];
            Beam2Hud.Remove(beamLightEle.transform.parent);
            Destroy(hudgo.gameObject);
        }
        LightBeam2ELE[] lightBeamEles = beamLightEle.transform.parent.GetComponentsInChildren<LightBeam2ELE>();
        foreach (LightBeam2ELE lightBeamEle in lightBeamEles)
        {
            RemoveElement(lightBeamEle);
        }
    }
    /// <summary>
    /// Deletes a mirrored pair. The shared data is removed from the list once, then the HUD button
    /// and elements of both containers are removed. Data marked cantremove is ignored.
    /// </summary>
    public void DeleteSide(LightBeam2ELE beamLightEle)
    {
        if (beamLightEle.Data.cantremove)
            return;
        Data.childDatas.Remove(beamLightEle.Data);
       int index;
        if (beamLightEle.transform.parent.name.Substring(0, 1) == "L")
        {
            // The suffix after "Left" is the pair number, and it is used as the child index under
            // right. This matches only while right's children stay in pair-number order with none
            // missing, as createBeamLights builds them.
            index = int.Parse(beamLightEle.transform.parent.name.Substring(4));
            LightBeam2ELE[] lightBeamlEles = right.GetChild(index).GetComponentsInChildren<LightBeam2ELE>();

            if (Beam2Hud.ContainsKey(right.transform.GetChild(index).transform))
            {
                GameObject hudgo = Beam2Hud[right.transform.GetChild(index).transform];
                Beam2Hud.Remove(right.transform.GetChild(index).transform);
                Destroy(hudgo.gameObject);
            }
            foreach (LightBeam2ELE lightBeamEle in lightBeamlEles)
            {
                RemoveElement(lightBeamEle);
            }
        }
        else
        {
            index = int.Parse(beamLightEle.transform.parent.name.Substring(5));
            LightBeam2ELE[] lightBeamrEles = left.GetChild(index).GetComponentsInChildren<LightBeam2ELE>();
            if (Beam2Hud.ContainsKey(left.transform.GetChild(index).transform))
            {
                GameObject hudgo = Beam2Hud[left.transform.GetChild(index).transform];
                Beam2Hud.Remove(left.transform.GetChild(index).transform);
                Destroy(hudgo.gameObject);
            }
            foreach (LightBeam2ELE lightBeamEle in lightBeamrEles)
            {
                RemoveElement(lightBeamEle);

            }
        }

        // After the counterpart, the clicked element's own container loses its HUD button and
        // elements.
        if (Beam2Hud.ContainsKey(beamLightEle.transform.parent))
        {
            GameObject hudgo = Beam2Hud[beamLightEle.transform.parent];
            Beam2Hud.Remove(beamLightEle.transform.parent);
            Destroy(hudgo.gameObject);
        }

        LightBeam2ELE[] lightBeamEles = beamLightEle.transform.parent.GetComponentsInChildren<LightBeam2ELE>();
        foreach (LightBeam2ELE lightBeamEle in lightBeamEles)
        {
            RemoveElement(lightBeamEle);

        }

    }
    /// <summary>
    /// Every container is cloned from containerPre under this object with zero local position and
    /// unit scale, and gets the AlignTool that the create methods look up. Callers reparent it
    /// afterwards.
    /// </summary>
    Transform GetContainer()
    {

        GameObject containerGO = Instantiate(containerPre, this.transform);
        containerGO.transform.localPosition = Vector3.zero;
        containerGO.transform.localScale = Vector3.one;
        containerGO.AddComponent<AlignTool>();
        return containerGO.transform;

    }

    /// <summary>
    /// After the base selection logic runs, targetKey records the name of the selected element's
    /// grandparent.
    /// </summary>
    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        targetKey = target.transform.parent.parent.name;
    }
    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);
        // Cleared on unselect, so no key stays set while nothing is selected.
        targetKey = string.Empty;
    }
    /// <summary>
    /// Sets RadiusBottom from the data's angle and regenerates each Lightbeam whose nearest
    /// ElementBase above it holds this data. The search covers the whole group, so both sides of a
    /// pair are updated. A null argument does nothing.
    /// </summary>
    void updateAngle(LightBeam2ELEData beamLightELEData)
    {
        if (beamLightELEData == null)
        {
            return;
        }
        Lightbeam[] lightBeams = GetComponentsInChildren<Lightbeam>();
        foreach (Lightbeam lightBeam in lightBeams)
        {
            if (lightBeam.GetComponentInParent<ElementBase>().Data != beamLightELEData) continue;
            lightBeam.RadiusBottom = beamLightELEData.angle;
            lightBeam.GenerateBeam();

        }
    }



    /// <summary>
    /// Click handler for middle-holder HUD buttons. It toggles the middle holder, then tints every
    /// middle button: alpha 0.4 when hidden, 0.7 when shown.
    /// </summary>
    public void changeBeam(GameObject btn)
    {
       

        // ChangeMiddle stores the same value again and calls Change, which applies it.
        Data.isShowM = !Data.isShowM;
        ChangeMiddle(Data.isShowM);
        if (!Data.isShowM)
        {
            foreach (KeyValuePair<Transform, GameObject> pair in Beam2Hud)
            {
                // A button belongs to the middle holder when its container's parent is middle.
                if (pair.Key.parent == middle) pair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (KeyValuePair<Transform, GameObject> pair in Beam2Hud)
            {
                if (pair.Key.parent == middle) pair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
    /// <summary>
    /// Click handler for left and right HUD buttons. It toggles both side holders together and
    /// tints every button whose container is not under middle: alpha 0.4 when hidden, 0.7 when
    /// shown.
    /// </summary>
    public void changeBeamS(GameObject btn)
    {
        Data.isShowSide = !Data.isShowSide;
        ChangeSide(Data.isShowSide);
        if (!Data.isShowSide)
        {
            foreach (KeyValuePair<Transform, GameObject> pair in Beam2Hud)
            {
                if (pair.Key.parent != middle) pair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (KeyValuePair<Transform, GameObject> pair in Beam2Hud)
            {
                if (pair.Key.parent != middle) pair.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
}
