/*
 * Builds and lays out a lighting frame of four parts (middle, left side, right side and front),
 * each with a left post, a right post and a top beam, and refreshes it whenever the group's data
 * changes. Setting Data or calling a Change overload runs SetSize. SetSize measures each post and
 * beam from childDatas[0] and the front values, then calls Building and BuildingFill for each of
 * the twelve containers. Building places the frame element and a clickable HUD per beam.
 * BuildingFill lays fill pieces every 0.5 units with one cap piece at the end. SetSize then sets
 * the final local positions and rotations, and Change passes the new layout on to the light groups
 * through their static current instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightFrameELEGroup : ElementGroup {

    /// <summary>
    /// Static handle to the last group that ran Awake, so other code can reach this frame without a
    /// reference.
    /// </summary>
    public static LightFrameELEGroup current;

    /// <summary>
    /// Parts found by name in Awake; left, right and front are public but Awake overwrites them
    /// with the found children.
    /// </summary>
    protected Transform middle;
    public Transform left;
    public Transform right;
    public Transform front;
    public GameObject containerPre;

    /// <summary>
    /// Per-part containers named Left, Right and Up under each part; each holds one frame element
    /// plus its fill and cap pieces.
    /// </summary>
    protected Transform middleL;
    protected Transform middleR;
    protected Transform middleU;
    protected Transform leftL;
    protected Transform leftR;
    protected Transform leftU;
    protected Transform rightL;
    protected Transform rightR;
    protected Transform rightU;
    protected Transform frontL;
    protected Transform frontR;
    protected Transform frontU;

    /// <summary>
    /// The same object is also handed to base.Data in the Data setter, so both views share one
    /// instance.
    /// </summary>
    protected LightFrameELEGroupData m_Data;

    /// <summary>
    /// One HUD button per "HudTran" anchor; the key check in Building makes sure each anchor gets
    /// its HUD only once, however many rebuilds run.
    /// </summary>
    protected Dictionary<Transform, GameObject> LightFrameHud = new Dictionary<Transform, GameObject>();

    protected override void Awake()
    {
        // The most recent Awake replaces any earlier instance in current.
        current = this;
        LightFrameHud.Clear();
        base.Awake();
        // Transform.Find returns null for a missing child, so the prefab must have Middle, Left,
        // Right and Front, each with Left, Right and Up children; otherwise the Find calls below
        // throw.
        middle = transform.Find("Middle");
        left = transform.Find("Left");
        right = transform.Find("Right");
        front = transform.Find("Front");

        middleL = middle.Find("Left");
        middleR = middle.Find("Right");
        middleU = middle.Find("Up");
        leftL = left.Find("Left");
        leftR = left.Find("Right");
        leftU = left.Find("Up");
        rightL = right.Find("Left");
        rightR = right.Find("Right");
        rightU = right.Find("Up");
        frontL = front.Find("Left");
        frontR = front.Find("Right");
        frontU = front.Find("Up");
    }

    public LightFrameELEGroupData Data
    {
        // SetSize runs on every assignment and reads childDatas[0], so the data must hold at least
        // one child entry before it is assigned.
        set
        {
            m_Data = value;
            base.Data = value;
            SetSize();
        }
        get { return m_Data; }
    }

    /// <summary>
    /// Rebuilds every post and beam from childDatas[0] (position, rotation, scale) plus frontLength
    /// and frontPosZ, then fixes the final placement. The start/end pairs only matter through their
    /// distance, which GetCount turns into a piece count, and through start, which Building uses as
    /// the container's first position. The later localPosition assignments replace those positions.
    /// With scale (4,3,5), the side posts are 3 long, the side beams 5, the middle beam 4 and the
    /// front beam frontLength.
    /// </summary>
    public void SetSize()
    {
        Vector3 middlePos = middle.transform.localPosition;
        Vector3 leftPos = left.transform.localPosition;
        Vector3 rightPos = right.transform.localPosition;
        Vector3 frontPos = front.transform.localPosition;
        Vector3 providePos = Data.childDatas[0].Position;
        Vector3 provideRota = Data.childDatas[0].EulerAngles;
        Vector3 provideScale = Data.childDatas[0].Scale;

        //侧面左侧
        Vector3 leftStart1 = leftPos + new Vector3(0,0,-provideScale.z+0.6f);
        Vector3 leftEnd1 = leftPos + new Vector3(0, provideScale.y, -provideScale.z + 0.6f);
        Vector3 leftStart2 = leftPos + new Vector3(0, 0, 0.2f);
        Vector3 leftEnd2 = leftPos + new Vector3(0, provideScale.y, 0.2f);
        Vector3 leftStart4 = leftPos + new Vector3(0, provideScale.y, 0.4f);
        Vector3 leftEnd4 = leftPos + new Vector3(0, provideScale.y, -provideScale.z + 0.4f);

        //侧面右侧
        Vector3 rightStart1 = rightPos + new Vector3(0, 0, -provideScale.z + 0.6f);
        Vector3 rightEnd1 = rightPos + new Vector3(0, provideScale.y, -provideScale.z + 0.6f);
        Vector3 rightStart2 = rightPos + new Vector3(0, 0, 0.2f);
        Vector3 rightEnd2 = rightPos + new Vector3(0, provideScale.y, 0.2f);
        Vector3 rightStart4 = rightPos + new Vector3(0, provideScale.y, 0.4f);
        Vector3 rightEnd4 = rightPos + new Vector3(0, provideScale.y, -provideScale.z + 0.4f);

        // Middle posts sit at x = ±Scale.x/2 and the middle beam spans that width; with Scale.x 4
        // that is -2 to 2, a length of 4.
        Vector3 middleStart1 = middlePos + new Vector3(-provideScale.x / 2, 0, 0);
        Vector3 middleEnd1 = middlePos + new Vector3(-provideScale.x / 2, provideScale.y, 0);
        Vector3 middleStart2 = middlePos + new Vector3(provideScale.x / 2, 0, 0);
        Vector3 middleEnd2 = middlePos + new Vector3(provideScale.x / 2, provideScale.y, 0);
        Vector3 middleStart3 = middlePos + new Vector3(-provideScale.x / 2, provideScale.y, 0);
        Vector3 middleEnd3 = middlePos + new Vector3(provideScale.x / 2, provideScale.y, 0);

        // The front part uses Data.frontLength for its width rather than the child scale, so it
        // can be sized apart from the middle part.
        Vector3 frontStart1 = frontPos + new Vector3(-Data.frontLength / 2, 0, 0);
        Vector3 frontEnd1 = frontPos + new Vector3(-Data.frontLength / 2, provideScale.y, 0);
        Vector3 frontStart2 = frontPos + new Vector3(Data.frontLength / 2, 0, 0);
        Vector3 frontEnd2 = frontPos + new Vector3(Data.frontLength / 2, provideScale.y, 0);
        Vector3 frontStart3 = frontPos + new Vector3(-Data.frontLength / 2, provideScale.y, 0);
        Vector3 frontEnd3 = frontPos + new Vector3(Data.frontLength / 2, provideScale.y, 0);

        // The left side calls Building before BuildingFill, while the other parts call
        // BuildingFill first.
        Building(leftL, leftStart1, leftEnd1);
        BuildingFill(leftL, leftStart1, leftEnd1);
        Building(leftR, leftStart2, leftEnd2);
        BuildingFill(leftR, leftStart2, leftEnd2);
        Building(leftU, leftStart4, leftEnd4);
        BuildingFill(leftU, leftStart4, leftEnd4);

        BuildingFill(rightL, rightStart1, rightEnd1);
        Building(rightL, rightStart1, rightEnd1);
        BuildingFill(rightR, rightStart2, rightEnd2);
        Building(rightR, rightStart2, rightEnd2);
        BuildingFill(rightU, rightStart4, rightEnd4);
        Building(rightU, rightStart4, rightEnd4);

        BuildingFill(middleL, middleStart1, middleEnd1);
        Building(middleL, middleStart1, middleEnd1);
        BuildingFill(middleR, middleStart2, middleEnd2);
        Building(middleR, middleStart2, middleEnd2);
        BuildingFill(middleU, middleStart3, middleEnd3);
        Building(middleU, middleStart3, middleEnd3);

        BuildingFill(frontL, frontStart1, frontEnd1);
        Building(frontL, frontStart1, frontEnd1);
        BuildingFill(frontR, frontStart2, frontEnd2);
        Building(frontR, frontStart2, frontEnd2);
        BuildingFill(frontU, frontStart3, frontEnd3);
        Building(frontU, frontStart3, frontEnd3);

        // The sides mirror each other in x and pull inward by 0.2. With providePos (3,0,2), left
        // goes to (-2.8,0,-2) and right to (2.8,0,-2).
        left.transform.localPosition = new Vector3(-providePos.x + 0.2f, 0, -providePos.z);
        right.transform.localPosition = new Vector3(providePos.x - 0.2f, 0, -providePos.z);
        middle.transform.localPosition = new Vector3(0, 0, 0.2f);
        // Front depth comes from frontPosZ, which the isMiddleFront overload of Change fills in.
        front.transform.localPosition = new Vector3(0, 0, -Data.frontPosZ+0.6f);
        leftL.transform.localPosition = new Vector3(0, 0, -provideScale.z + 0.6f);
        leftR.transform.localPosition = new Vector3(0, 0, 0.2f);
        // The beam container starts at the far end, z = -Scale.z+0.4, and its pieces step forward
        // in +z. With Scale.z 5 it sits at -4.6, and the cap at local z 5.0 lands on z 0.4.
        leftU.transform.localPosition = new Vector3(0, provideScale.y, -provideScale.z+0.4f);
        rightL.transform.localPosition = new Vector3(0, 0, -provideScale.z + 0.6f);
        rightR.transform.localPosition = new Vector3(0, 0, 0.2f);
        rightU.transform.localPosition = new Vector3(0, provideScale.y, -provideScale.z + 0.4f);
        // Posts are inset 0.2 from the edges, while the beam container starts exactly at the left
        // edge so that its pieces step +x across the full width.
        middleL.transform.localPosition = new Vector3(-provideScale.x/2+0.2f, 0, 0);
        middleR.transform.localPosition = new Vector3(provideScale.x / 2 - 0.2f, 0, 0);
        middleU.transform.localPosition = new Vector3(-provideScale.x / 2, provideScale.y, 0);
        frontL.transform.localPosition = new Vector3(-Data.frontLength / 2+0.2f, 0, 0);
        frontR.transform.localPosition = new Vector3(Data.frontLength / 2 - 0.2f, 0, 0);
        frontU.transform.localPosition = new Vector3(-Data.frontLength / 2, provideScale.y, 0);

        // Opposite yaw on the two sides keeps them symmetric about the middle.
        left.transform.localEulerAngles = new Vector3(0, provideRota.y, 0);
        right.transform.localEulerAngles = new Vector3(0, -provideRota.y, 0);

        // Only the side containers get their children's rotations reset here; middle and front
        // children keep the rotations Building and BuildingFill gave them. The three cases are the
        // frame element clone, the fill clone, and anything else, which includes the cap piece.
        foreach (Transform item in leftL) {
            if (item.gameObject.name == "LightFrame(Clone)")
            {
                item.localEulerAngles = new Vector3(-90, 0, 0);
            }else if(item.gameObject.name == "LightFrameFill(Clone)")
            {
                item.localEulerAngles = new Vector3(0, 90, 180);
            } else
            {
                item.localEulerAngles = new Vector3(90, 180, 0);
            }
        }
        foreach (Transform item in leftR)
        {
            if (item.gameObject.name == "LightFrame(Clone)")
            {
                item.localEulerAngles = new Vector3(-90, 0, 0);
            }
            else if (item.gameObject.name == "LightFrameFill(Clone)")
            {
                item.localEulerAngles = new Vector3(0, 90, 180);
            }
            else
            {
                item.localEulerAngles = new Vector3(90, 180, 0);
            }
        }
        // Top beam pieces lie along z, so they take different angles from the upright post pieces.
        foreach (Transform item in leftU)
        {
            if (item.gameObject.name == "LightFrame(Clone)")
            {
                item.localEulerAngles = new Vector3(0, 0, 0);
            }
            else if (item.gameObject.name == "LightFrameFill(Clone)")
            {
                item.localEulerAngles = new Vector3(-90, 0, 0);
            }
            else
            {
                item.localEulerAngles = new Vector3(0, 180, 180);
            }
        }
        foreach (Transform item in rightL)
        {
            if (item.gameObject.name == "LightFrame(Clone)")
            {
                item.localEulerAngles = new Vector3(-90, 0, 0);
            }
            else if (item.gameObject.name == "LightFrameFill(Clone)")
            {
                item.localEulerAngles = new Vector3(0, 90, 180);
            }
            else
            {
                item.localEulerAngles = new Vector3(90, 180, 0);
            }
        }
        foreach (Transform item in rightR)
        {
            if (item.gameObject.name == "LightFrame(Clone)")
            {
                item.localEulerAngles = new Vector3(-90, 0, 0);
            }
            else if (item.gameObject.name == "LightFrameFill(Clone)")
            {
                item.localEulerAngles = new Vector3(0, 90, 180);
            }
            else
            {
                item.localEulerAngles = new Vector3(90, 180, 0);
            }
        }
        foreach (Transform item in rightU)
        {
            if (item.gameObject.name == "LightFrame(Clone)")
            {
                item.localEulerAngles = new Vector3(0, 0, 0);
            }
            else if (item.gameObject.name == "LightFrameFill(Clone)")
            {
                item.localEulerAngles = new Vector3(-90, 0, 0);
            }
            else
            {
                item.localEulerAngles = new Vector3(0, 180, 180);
            }
        }
    }

    /// <summary>
    /// Order matters here. The frame is rebuilt first, then the parts are shown or hidden, then
    /// each light group recomputes and repositions against the new frame, and base.Change runs
    /// last. Each group's static current must already be set, or the call throws.
    /// </summary>
    public override void Change()
    {
        SetSize();
        this.left.gameObject.SetActive(this.Data.isShowSide);
        this.right.gameObject.SetActive(this.Data.isShowSide);
        this.middle.gameObject.SetActive(this.Data.isShowMiddle);
        this.front.gameObject.SetActive(this.Data.isShowFront);

        LightBeamELEGroup.current.Change();
        LightBeamELEGroup.current.SetPosition();
        LightLedELEGroup.current.Change();
        LightLedELEGroup.current.SetPosition();
        LightBeam1ELEGroup.current.Change();
        LightBeam1ELEGroup.current.SetPosition();
        LightLed1ELEGroup.current.Change();
        LightLed1ELEGroup.current.SetPosition();
        LightFace1ELEGroup.current.Change();
        LightFace1ELEGroup.current.SetPosition();
        LightBeam2ELEGroup.current.Change();
        LightBeam2ELEGroup.current.SetPosition();
        LightLed2ELEGroup.current.Change();
        LightLed2ELEGroup.current.SetPosition();
        LightFaceELEGroup.current.Change();
        LightFaceELEGroup.current.SetPosition();
        base.Change();
    }

    /// <summary>
    /// Convenience overload that writes both flags into the shared data before the full refresh.
    /// </summary>
    public void Change(bool isShowMiddle,bool isShowSide)
    {
        Data.isShowMiddle = isShowMiddle;
        Data.isShowSide = isShowSide;
        this.Change();
    }

    /// <summary>
    /// Applies an edit made to one frame element and refreshes everything. For a middle edit that
    /// also drives the front (isMiddleFront), the front takes the edited length and depth. The
    /// middle element keeps its own width and z and takes only x, y, height and depth. With edited
    /// scale (6,3,5) and a middle width of 4, frontLength becomes 6 and the middle scale becomes
    /// (4,3,5).
    /// </summary>
    public void Change(LightFrameELE lightframe, Vector3 position, Vector3 rotation, Vector3 scale, Color color, bool isMiddleFront)
    {
        if(isMiddleFront)
        {
            float x = lightframe.Data.Scale.x;//保存中间框架的宽度
            float z = lightframe.Data.Position.z;//保存中间框架的z值
            Data.frontLength = scale.x;//将左侧的长度赋值给正前方长度
            Data.frontPosZ = position.z;//将左侧的位置赋值给正前方位置
            lightframe.Data.Position = new Vector3(position.x, position.y, z);
            lightframe.Data.Scale = new Vector3(x, scale.y, scale.z);
        } else
        {
            lightframe.Data.Position = position;
            lightframe.Data.Scale = scale;
        } 
        // Rotation is always taken as given. Color goes onto childDatas[0], the source every piece
        // reads its color from on the rebuild.
        lightframe.Data.EulerAngles = rotation;
        Data.childDatas[0].Color = color;
        this.Change();
    }

    /// <summary>
    /// Replaces the frame element in one container, then positions and orients it by which part the
    /// container belongs to (its parent's name) and whether it is a post (Left/Right) or the beam
    /// (Up). The end argument is not read here; only start is used.
    /// </summary>
    public void Building(Transform container,Vector3 start,Vector3 end)
    {
        // Passing true includes inactive children, so elements under hidden parts are also removed
        // before a new one is added.
        LightFrameELE[] lightFrameELEs = container.GetComponentsInChildren<LightFrameELE>(true);
        foreach(LightFrameELE item in lightFrameELEs)
        {
            this.RemoveElement(item);
        }
        // Side parts: posts are scaled along local z by Scale.y and tipped -90 about x so that z
        // points up.
        if (container.parent.name == "Left" || container.parent.name == "Right")
        {
            if (container.gameObject.name == "Left" || container.gameObject.name == "Right")
            {
                LightFrameELE lightFrame = ElementManager.Get<LightFrameELE>(Data.childId, "Element/LightFrame");
                container.position = start;
                lightFrame.transform.SetParent(container);
                lightFrame.Data = Data.childDatas[0];
                lightFrame.transform.localScale = new Vector3(1, 1, Data.childDatas[0].Scale.y);
                lightFrame.transform.localPosition = new Vector3(0, 0, 0);
                lightFrame.transform.localEulerAngles = new Vector3(-90, 0, 0);
                lightFrame.SetColor(Data.childDatas[0].Color);
                this.AddElement(lightFrame);
            }
            else
            {
                LightFrameELE lightFrame1 = ElementManager.Get<LightFrameELE>(Data.childId, "Element/LightFrame");
                container.position = start;
                lightFrame1.transform.SetParent(container);
                lightFrame1.Data = Data.childDatas[0];
                // The side beam stays flat along z and is scaled by the side depth, Scale.z,
                // sitting 0.2 below the container.
                lightFrame1.transform.localScale = new Vector3(1, 1, Data.childDatas[0].Scale.z);
                lightFrame1.transform.localPosition = new Vector3(0, -0.2f, 0);
                lightFrame1.transform.localEulerAngles = new Vector3(0, 0, 0);
                lightFrame1.SetColor(Data.childDatas[0].Color);
                this.AddElement(lightFrame1);

                // Each part needs a "HudTran" child. On a side it is placed above the beam's
                // middle, for example at y 3.75 and z -2.5 when the scale is (4,3,5).
                Transform HudTran = container.parent.Find("HudTran");
                HudTran.localPosition = new Vector3(0, lightFrame1.Data.Scale.y + 0.75f, -lightFrame1.Data.Scale.z/2);
                if (!LightFrameHud.ContainsKey(HudTran))
                {
                    // The HUD name set here is what changeLightFrame switches on. Left and Right
                    // each have their own anchor, so two buttons share the name "LightFrameSHud".
                    GameObject ledhud = HudManager.instance.GetHud(HudTran, "灯架");
                    ledhud.name = "LightFrameSHud";
                    ledhud.transform.localPosition += new Vector3(0, 2, 0);
                    // The click handler is attached only when a HUD is first created, since later
                    // rebuilds skip this block.
                    UIEventListener.Get(ledhud).onClick = changeLightFrame;
                    LightFrameHud.Add(HudTran, ledhud);
                }
                
            }
        }
        else if (container.parent.name == "Middle")
        {
            if (container.gameObject.name == "Left" || container.gameObject.name == "Right")
            {
                LightFrameELE lightFrame = ElementManager.Get<LightFrameELE>(Data.childId, "Element/LightFrame");
                container.position = start;
                lightFrame.transform.SetParent(container);
                lightFrame.Data = Data.childDatas[0];
                lightFrame.transform.localScale = new Vector3(1, 1, Data.childDatas[0].Scale.y);
                lightFrame.transform.localPosition = new Vector3(0, 0, 0);
                lightFrame.transform.localEulerAngles = new Vector3(-90, 0, 0);
                lightFrame.SetColor(Data.childDatas[0].Color);
                this.AddElement(lightFrame);
            }
            else
            {
                LightFrameELE lightFrame1 = ElementManager.Get<LightFrameELE>(Data.childId, "Element/LightFrame");
                container.position = start;
                lightFrame1.transform.SetParent(container);
                lightFrame1.Data = Data.childDatas[0];
                lightFrame1.transform.localScale = new Vector3(1, 1, Data.childDatas[0].Scale.x);
                lightFrame1.transform.localPosition = new Vector3(0, -0.2f, 0);
                // Yaw 90 turns the beam's local z onto x, so it spans the middle width Scale.x.
                lightFrame1.transform.localEulerAngles = new Vector3(0, 90, 0);
                lightFrame1.SetColor(Data.childDatas[0].Color);
                this.AddElement(lightFrame1);

                Transform HudTran = container.parent.Find("HudTran");
                // Middle and front anchors sit 2 units to the side and 0.25 below the frame
                // height.
                HudTran.localPosition = new Vector3(2, lightFrame1.Data.Scale.y - 0.25f, 0);
                if (!LightFrameHud.ContainsKey(HudTran))
                {
                    GameObject ledhud = HudManager.instance.GetHud(HudTran, "灯架");
                    ledhud.name = "LightFrameMHud";
                    ledhud.transform.localPosition += new Vector3(0, 2, 0);
                    UIEventListener.Get(ledhud).onClick = changeLightFrame;
                    LightFrameHud.Add(HudTran, ledhud);
                }
                
            }
        }
        else
        {
            if (container.gameObject.name == "Left" || container.gameObject.name == "Right")
            {
                LightFrameELE lightFrame = ElementManager.Get<LightFrameELE>(Data.childId, "Element/LightFrame");
                container.position = start;
                lightFrame.transform.SetParent(container);
                lightFrame.Data = Data.childDatas[0];
                lightFrame.transform.localScale = new Vector3(1, 1, Data.childDatas[0].Scale.y);
                lightFrame.transform.localPosition = new Vector3(0, 0, 0);
                lightFrame.transform.localEulerAngles = new Vector3(-90, 0, 0);
                lightFrame.SetColor(Data.childDatas[0].Color);
                this.AddElement(lightFrame);       
            }
            else
            {
                LightFrameELE lightFrame1 = ElementManager.Get<LightFrameELE>(Data.childId, "Element/LightFrame");
                container.position = start;
                lightFrame1.transform.SetParent(container);
                lightFrame1.Data = Data.childDatas[0];
                // The front beam's length comes from frontLength rather than the child scale.
                lightFrame1.transform.localScale = new Vector3(1, 1, Data.frontLength);
                lightFrame1.transform.localPosition = new Vector3(0, -0.2f, 0);
                lightFrame1.transform.localEulerAngles = new Vector3(0, 90, 0);
                lightFrame1.SetColor(Data.childDatas[0].Color);
                this.AddElement(lightFrame1);

                Transform HudTran = container.parent.Find("HudTran");
                HudTran.localPosition = new Vector3(2, lightFrame1.Data.Scale.y-0.25f, 0);
                if (!LightFrameHud.ContainsKey(HudTran))
                {
                    GameObject ledhud = HudManager.instance.GetHud(HudTran, "灯架");
                    ledhud.name = "LightFrameFHud";
                    ledhud.transform.localPosition += new Vector3(0, 2, 0);
                    UIEventListener.Get(ledhud).onClick = changeLightFrame;
                    LightFrameHud.Add(HudTran, ledhud);
                }
                
            }
        }
    }

    /// <summary>
    /// Clears everything in the container except frame clones, then lays fill pieces every 0.5
    /// units along the post or beam, followed by one cap piece. Unity's Destroy is deferred to the
    /// end of the frame, so the old pieces are still children for the rest of this call.
    /// </summary>
    public void BuildingFill(Transform container, Vector3 start, Vector3 end)
    {
        foreach (Transform item in container)
        {
            if(item.gameObject.name != "LightFrame(Clone)")
            {
                Destroy(item.gameObject);
            }
        }

        // The count depends only on the segment length. A post 2.3 high gives 2.3/0.5 = 4.6,
        // truncated to 4, so fills go at y 0, 0.5, 1.0 and 1.5.
        int count = GetCount(start, end, 0.5f);
        int i = 0;
        if (container.transform.parent.name == "Left" || container.transform.parent.name == "Right")
        {
            if (container.gameObject.name == "Left" || container.gameObject.name == "Right")
            {
                for (; i < count; i++)
                {
                    GameObject fill = Resources.Load<GameObject>("Element/LightFrameFill");
                    GameObject leftled = Instantiate(fill, container);
                    leftled.transform.SetParent(container);
                    leftled.transform.localPosition = new Vector3(0, 0.5f * i, 0);
                    leftled.transform.localEulerAngles = new Vector3(180, 0, 0);
                }
                // Once the loop ends, i equals count, so the cap goes one step past the last fill;
                // in the 4-piece example that is y 2.0.
                if (i == count)
                {
                    GameObject di = Resources.Load<GameObject>("Element/LightFrameDi");
                    GameObject leftleddi = Instantiate(di, container);
                    leftleddi.transform.SetParent(container);
                    leftleddi.transform.localPosition = new Vector3(0, 0.5f * i, 0);
                    leftleddi.transform.localEulerAngles = new Vector3(0, 90, 180);
                    i++;
                }
                
            }
            else
            {
                for (; i < count; i++)
                {
                    GameObject fill = Resources.Load<GameObject>("Element/LightFrameFill");
                    GameObject leftled = Instantiate(fill, container);
                    leftled.transform.SetParent(container);
                    // Side beam pieces step along z and sit at -0.18, slightly above the cap's
                    // -0.2.
                    leftled.transform.localPosition = new Vector3(0, -0.18f, 0.5f * i);
                    leftled.transform.localEulerAngles = new Vector3(90, 0, 0);
                }
                if (i == count)
                {
                    GameObject di = Resources.Load<GameObject>("Element/LightFrameDi");
                    GameObject leftleddi = Instantiate(di, container);
                    leftleddi.transform.SetParent(container);
                    leftleddi.transform.localPosition = new Vector3(0, -0.2f, 0.5f * i);
                    leftleddi.transform.localEulerAngles = new Vector3(0, 180, 180);
                    i++;
                }
            }
        }
        else if (container.transform.parent.name == "Middle")
        {
            if (container.gameObject.name == "Left" || container.gameObject.name == "Right")
            {
                for (; i < count; i++)
                {
                    GameObject fill = Resources.Load<GameObject>("Element/LightFrameFill");
                    GameObject leftled = Instantiate(fill, container);
                    leftled.transform.SetParent(container);
                    leftled.transform.localPosition = new Vector3(0, 0.5f * i, 0);
                    leftled.transform.localEulerAngles = new Vector3(0, 90, 180);
                }
                if (i == count)
                {
                    GameObject di = Resources.Load<GameObject>("Element/LightFrameDi");
                    GameObject leftleddi = Instantiate(di, container);
                    leftleddi.transform.SetParent(container);
                    leftleddi.transform.localPosition = new Vector3(0, 0.5f * i, 0);
                    leftleddi.transform.localEulerAngles = new Vector3(90, 180, 0);
                    i++;
                }
                
            }
            else
            {
                // Middle beam pieces step along +x from the container at the left edge. With width
                // 4 that gives 8 fills and a cap at local x 4.0, which is world offset +2.
                for (; i < count; i++)
                {
                    GameObject fill = Resources.Load<GameObject>("Element/LightFrameFill");
                    GameObject leftled = Instantiate(fill, container);
                    leftled.transform.SetParent(container);
                    leftled.transform.localPosition = new Vector3(0.5f * i, -0.2f, 0);
                    leftled.transform.localEulerAngles = new Vector3(-90, 90, 0);
                }
                if (i == count)
                {
                    GameObject di = Resources.Load<GameObject>("Element/LightFrameDi");
                    GameObject leftleddi = Instantiate(di, container);
                    leftleddi.transform.SetParent(container);
                    leftleddi.transform.localPosition = new Vector3(0.5f * i, -0.2f, 0);
                    leftleddi.transform.localEulerAngles = new Vector3(0, 90, 90);
                    i++;
                }
                
            }
        }
        else
        {
            if (container.gameObject.name == "Left" || container.gameObject.name == "Right")
            {
                for (; i < count; i++)
                {
                    GameObject fill = Resources.Load<GameObject>("Element/LightFrameFill");
                    GameObject leftled = Instantiate(fill, container);
                    leftled.transform.SetParent(container);
                    leftled.transform.localPosition = new Vector3(0, 0.5f * i, 0);
                    leftled.transform.localEulerAngles = new Vector3(0, 90, 180);
                }
                if (i == count)
                {
                    GameObject di = Resources.Load<GameObject>("Element/LightFrameDi");
                    GameObject leftleddi = Instantiate(di, container);
                    leftleddi.transform.SetParent(container);
                    leftleddi.transform.localPosition = new Vector3(0, 0.5f * i, 0);
                    leftleddi.transform.localEulerAngles = new Vector3(90, 180, 0);
                    i++;
                }
                
            }
            else
            {
                // The front beam uses the same layout as the middle beam; its count comes from
                // frontLength through the start/end pair built in SetSize.
                for (; i < count; i++)
                {
                    GameObject fill = Resources.Load<GameObject>("Element/LightFrameFill");
                    GameObject leftled = Instantiate(fill, container);
                    leftled.transform.SetParent(container);
                    leftled.transform.localPosition = new Vector3(0.5f * i, -0.2f, 0);
                    leftled.transform.localEulerAngles = new Vector3(-90, 90, 0);
                }
                if (i == count)
                {
                    GameObject di = Resources.Load<GameObject>("Element/LightFrameDi");
                    GameObject leftleddi = Instantiate(di, container);
                    leftleddi.transform.SetParent(container);
                    leftleddi.transform.localPosition = new Vector3(0.5f * i, -0.2f, 0);
                    leftleddi.transform.localEulerAngles = new Vector3(0, 90, 90);
                    i++;
                }
                
            }
        }
    }


    /// <summary>
    /// Creates a fresh container from containerPre under this group, reset to the group's origin
    /// and unit scale.
    /// </summary>
    Transform GetContainer()
    {
        GameObject container = Instantiate(containerPre, transform);
        container.transform.localPosition = Vector3.zero;
        container.transform.localScale = Vector3.one;
        return container.transform;
    }

    /// <summary>
    /// Truncates toward zero, so a segment shorter than height gives 0 fills and only the cap is
    /// built.
    /// </summary>
    int GetCount(Vector3 start, Vector3 end, float height)
    {
        int count = 0;
        float distance = Vector3.Distance(start, end);
        count = (int)(distance / height);
        return count;
    }

    /// <summary>
    /// Click handler for the HUDs. It toggles the visibility flag matching the button's name, with
    /// any other name, including "LightFrameMHud", toggling the middle. It then rebuilds through
    /// Change.
    /// </summary>
    public void changeLightFrame(GameObject btn)
    {
        if (btn.name == "LightFrameFHud")
        {
            Data.isShowFront = !Data.isShowFront;
        }
        else if (btn.name == "LightFrameSHud")
        {
            Data.isShowSide = !Data.isShowSide;
        }
        else
        {
            Data.isShowMiddle = !Data.isShowMiddle;
        }

        Change();

        
        // Every HUD whose name matches the clicked one changes tint, so both side buttons switch
        // together. Alpha flips between 0.4 and 0.7, and any alpha other than exactly 0.4 becomes
        // 0.4.
        foreach (var item in LightFrameHud)
        {
            if (item.Value.name == btn.name)
            {
                Color defaultColor = item.Value.GetComponent<UIButton>().defaultColor;
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, defaultColor.a == 0.4f ? 0.7f : 0.4f);
            }
        }
    }
}
