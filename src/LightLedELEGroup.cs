/*
 * Builds LED light rows from LightLedELEGroupData and keeps them in three row parents: middle,
 * left and right. Each data item with isMiddle set makes a mirrored pair of containers, Left{n}
 * under left and Right{n} under right; every other item gets one container under middle. Editing,
 * copying or deleting an LED writes childDatas or the LED's data, then rebuilds one container,
 * both twins, or everything through createLeds. The fields currentLed and currentELEData carry
 * state from the public methods into the createLed* helpers. A row is visible only when its own
 * flag and LightFrameELEGroup.current.Data.isShowMiddle are both true.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 灯的组件组
/// </summary>
public class LightLedELEGroup : ElementGroup
{
    /// <summary>
    /// 当前
    /// </summary>
    public static LightLedELEGroup current;
    /// <summary>
    /// 数据
    /// </summary>
    protected LightLedELEGroupData m_Data;
    /// <summary>
    /// 集装箱预设
    /// </summary>
    public GameObject containerPre;
    /// <summary>
    /// 左
    /// </summary>
    public Transform left;
    /// <summary>
    /// 右
    /// </summary>
    public Transform right;
    /// <summary>
    /// 中间
    /// </summary>
    public Transform middle;
    /// <summary>
    /// 当前灯
    /// </summary>
    private LightLedELE currentLed;
    /// <summary>
    /// Data item from the last createLed* call that had non-null data; the layout steps after the
    /// spawn loop read it, so a call with null data reuses the previous call's values.
    /// </summary>
    private LightLedELEData currentELEData;
    /// <summary>
    /// 中间Led灯Hud
    /// </summary>
    protected Dictionary<Transform, GameObject> LedHud = new Dictionary<Transform, GameObject>();
    /// <summary>
    /// 构造函数
    /// </summary>
    public LightLedELEGroup() { }
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Awake()
    {
        // Publishes this instance as the static current before base initialisation, the same way
        // this class reads LightFrameELEGroup.current.
        current = this;
        base.Awake();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public LightLedELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            // Stores the typed data, hands it to the base group, then rebuilds every LED
            // container, so assigning Data triggers a full rebuild.
            m_Data = value;
            base.Data = value;
            createLeds();
        }
    }
    /// <summary>
    /// Sets the middle-row flag, then reapplies visibility through Change.
    /// </summary>
    public void ChangeM(bool isShowM)
    {
        Data.isShowM = isShowM;
        Change();
    }
    /// <summary>
    /// 改变
    /// </summary>
    public override void Change()
    {
        // Left and right share isShowSide, middle uses isShowM, and all three also need the frame
        // group's isShowMiddle; for example, isShowSide true with isShowMiddle false hides both
        // sides.
        left.gameObject.SetActive(Data.isShowSide&& LightFrameELEGroup.current.Data.isShowMiddle);
        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowMiddle);
        middle.gameObject.SetActive(Data.isShowM&& LightFrameELEGroup.current.Data.isShowMiddle);
        base.Change();
    }

    public void ChangeSide(bool isShowSide)
    {
        Data.isShowSide = isShowSide;
        Change();
    }
    #region 独立改灯
    /// <summary>
    /// Writes the edited values into the LED's data and rebuilds its container around the same LED
    /// object. For a side LED, the twin at the same child index in the opposite container is
    /// rebuilt too. Only the X Euler angle is kept, and Y and Z become 0.
    /// </summary>
    public void Change(LightLedELE lightLed,int count, float ledWidth, float posX, float posY,float posZ, float hRotation, float vRotation,float eulerAngleX, Color color)
    {
        lightLed.Data.Count = count;
        lightLed.Data.ledWidth = ledWidth;
        lightLed.Data.Position=new Vector3(posX, posY, posZ);
        lightLed.Data.hRotation=hRotation;
        lightLed.Data.vRotation=vRotation;
        lightLed.Data.EulerAngles = new Vector3( eulerAngleX,0,0);
        lightLed.Data.Color = color;
        // The create methods skip currentLed while clearing and reuse it as the first LED, so the
        // edited object survives the rebuild.
        currentLed = lightLed;
        // Linear scan for this LED's index among its siblings; the last match wins, and index
        // stays 0 if nothing matches.
        int index = 0;
        for (int i = 0; i < lightLed.transform.parent.childCount; i++)
        {
            if (lightLed.transform.parent.GetChild(i) == lightLed.transform)
            {
                 index= i;
            }
        }
        // The row spans ledWidth centred on the container's origin; for example, ledWidth 4 gives
        // start (-2,0,0) and end (2,0,0).
        Vector3 start = new Vector3(-currentLed.Data.ledWidth / 2, 0, 0);
        Vector3 end = new Vector3(currentLed.Data.ledWidth / 2, 0, 0);
        if (lightLed.Data.isMiddle)
        {
            Transform parent;
            // The first letter of the container name picks the side, and the text after the prefix
            // (4 characters for Left, 5 for Right) names the twin: Left3 gives Substring(4) = "3",
            // which finds Right3.
            if (lightLed.transform.parent.name.Substring(0, 1) == "L")
            {
                createLedL(currentLed.Data, lightLed.transform.parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
                parent = right.transform.Find("Right" + lightLed.transform.parent.name.Substring(4));
                // The twin LED at the same index becomes currentLed, so it is kept when its own
                // container is rebuilt with its own Data.
                currentLed = parent.GetChild(index).GetComponent<LightLedELE>();
                createLedR(currentLed.Data, parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
            }
            else if (lightLed.transform.parent.name.Substring(0, 1) == "R")
            {
                createLedR(currentLed.Data, lightLed.transform.parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
                parent = left.transform.Find("Left" + lightLed.transform.parent.name.Substring(5));
                currentLed = parent.GetChild(index).GetComponent<LightLedELE>();
                createLedL(currentLed.Data, parent, lightLed.Data.Count, start, end, lightLed.Data.Color);
            }
        }
        else
        {
            // An LED that is not a side LED is rebuilt in its own container only.
            createLed(currentLed.Data, lightLed.transform.parent, currentLed.Data.Count, start, end, currentLed.Data.Color);
        }
        // Cleared so later rebuilds no longer keep or reuse this object.
        currentLed = null;
        Change();
    }
    #endregion
    /// <summary>
    /// 创建灯光
    /// </summary>
    private void createLeds()
    {
        // Removes every LED under the three rows, inactive ones included, and destroys all HUD
        // buttons before rebuilding from Data.childDatas.
        LightLedELE[] leds = middle.GetComponentsInChildren<LightLedELE>(true);
        foreach (var led in leds)
        {
            this.RemoveElement(led);
        }
        LightLedELE[] leds1 = left.GetComponentsInChildren<LightLedELE>(true);
        foreach (var led in leds1)
        {
            RemoveElement(led);
        }
        LightLedELE[] leds2 = right.GetComponentsInChildren<LightLedELE>(true);
        foreach (var led in leds2)
        {
            RemoveElement(led);
        }
        foreach (var item in LedHud) Destroy(item.Value);
        LedHud.Clear();
        // index counts side items only, so the nth side item gets Left{n} and Right{n}; childDatas
        // [side, middle, side] gives Left0/Right0 and Left1/Right1.
        int index = 0;
        foreach (var item in Data.childDatas)
        {
            if (item.isMiddle)
            {
                // The locals left, right and middle shadow the fields of the same names;
                // this.left, this.right and this.middle are the row parents.
                Transform left = GetContainer();
                left.name = "Left" + index;
                left.SetParent(this.left);
                // Both halves get the same data item; createLedL mirrors its X position and
                // horizontal rotation.
                createLedL(item, left, item.Count, new Vector3(-item.ledWidth / 2, 0, 0), new Vector3(item.ledWidth / 2, 0, 0), item.Color);
                Transform right = GetContainer();
                right.name = "Right" + index;
                right.SetParent(this.right);
                createLedR(item, right, item.Count, new Vector3(-item.ledWidth / 2, 0, 0), new Vector3(item.ledWidth / 2, 0, 0), item.Color);
                index++;
            }
            else
            {
                Transform middle = GetContainer();
                middle.SetParent(this.middle);
                createLed(item, middle, item.Count, new Vector3(-item.ledWidth / 2, 0, 0), new Vector3(item.ledWidth / 2, 0, 0), item.Color);
            }
        }
        // Containers with no child transforms are destroyed; Unity defers Destroy to the end of
        // the frame, so they remain in the hierarchy until then.
        foreach (Transform item in left.transform)
        {
            if (item.childCount == 0)
            {
                Destroy(item.gameObject);
            }
        }
        foreach (Transform item in right.transform)
        {
            if (item.childCount == 0)
            {
                Destroy(item.gameObject);
            }
        }
        foreach (Transform item in middle.transform)
        {
            if (item.childCount == 0)
            {
                Destroy(item.gameObject);
            }
        }
    }

    /// <summary>
    /// Fills one middle container with count LEDs, gives it a HUD button, aligns the LEDs along
    /// start to end, then names, rotates and places the container from currentELEData.
    /// </summary>
    private void createLed(LightLedELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        // With null data, no LEDs are spawned and the previous currentELEData is used, but
        // clearing, the HUD and layout still run.
        if (data != null)
        {
            currentELEData = data;
        }
        //先清除
        LightLedELE[] lightLeds = container.GetComponentsInChildren<LightLedELE>();
        // Every existing LED in the container is removed except currentLed, which is kept for
        // reuse.
        foreach (var item in lightLeds)
        {
            if (item == currentLed)
                continue;
            this.RemoveElement(item);
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightLedELE beam;
                // During an edit, the kept LED fills slot 0, so count 3 reuses one LED and fetches
                // two from ElementManager.
                if (i == 0 && currentLed != null)
                {
                    beam = currentLed;
                }
                else
                {
                    beam = ElementManager.Get<LightLedELE>(data.Id, data.Model);
                }
                beam.transform.SetParent(container.transform);
                // Every LED in the container shares the same data object.
                beam.Data = currentELEData;
                beam.SetColor(color);
                this.AddElement(beam);
            }
        }
        // Each container gets one HUD button, keyed by the container and raised 2 units above
        // where GetHud put it; clicking it toggles the middle row.
        if (!LedHud.ContainsKey(container))
        {
            GameObject ledHud = HudManager.instance.GetHud(container, "Led灯");
            ledHud.name = "LedHud";
            ledHud.transform.localPosition = ledHud.transform.localPosition + new Vector3(0, 2, 0);
            UIEventListener.Get(ledHud).onClick = changeLed;
            LedHud.Add(container, ledHud);
        }

        // Uses the AlignTool added by GetContainer, with the same angle at both ends, over the
        // start to end span.
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        container.name = "Middle";
        // Middle rotation uses hRotation for Y and negated vRotation for Z.
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, -currentELEData.vRotation);
        middle.gameObject.SetActive(Data.isShowM && LightFrameELEGroup.current.Data.isShowMiddle);
        // Only the container's local position comes from the data; SetPosition places the row
        // parents.
        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        pos.x = currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;
        SetPosition();
    }
    /// <summary>
    /// Left twin of createLed: it negates X position and horizontal rotation, so Position.x 3 and
    /// hRotation 20 give x -3 and Y angle -20. Its HUD toggles the sides through changeLedS, and it
    /// keeps the container's existing name.
    /// </summary>
    private void createLedL(LightLedELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        //先清除
        LightLedELE[] lightLeds = container.GetComponentsInChildren<LightLedELE>();
        foreach (var item in lightLeds)
        {
            if (item == currentLed)
                continue;
            this.RemoveElement(item);
        }
        for (int i = 0; i < count; i++)
        {
            if (data != null)
            {
                LightLedELE beam;
                if (i == 0 && currentLed != null)
                {
                    beam = currentLed;
                }
                else
                {
                    beam = ElementManager.Get<LightLedELE>(data.Id, data.Model);
                }
                beam.transform.SetParent(container.transform);
                beam.Data = currentELEData;
                beam.SetColor(color);
                this.AddElement(beam);
            }
        }
        if (!LedHud.ContainsKey(container))
        {
            GameObject ledHud = HudManager.instance.GetHud(container, "Led灯");
            ledHud.name = "LedHud";
            ledHud.transform.localPosition = ledHud.transform.localPosition + new Vector3(0, 2, 0);
            UIEventListener.Get(ledHud).onClick = changeLedS;
            LedHud.Add(container, ledHud);
        }
        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        container.localEulerAngles = new Vector3(0, -currentELEData.hRotation, -currentELEData.vRotation);
        left.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowMiddle);
        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        pos.x =-currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;
        SetPosition();
    }
    /// <summary>
    /// Right twin of createLed: it uses position unchanged and rotation (0, hRotation, vRotation),
    /// and its HUD toggles the sides through changeLedS.
    /// </summary>
    private void createLedR(LightLedELEData data, Transform container, int count, Vector3 start, Vector3 end, Color color)
    {
        if (data!=null)
        {
            currentELEData = data;
        }
        //先清除
        LightLedELE[] lightLeds = container.GetComponentsInChildren<LightLedELE>();
        foreach (var item in lightLeds)
        {
            if (item == currentLed)
                continue;
            this.RemoveElement(item);
        }
        for (int i = 0; i < count; i++)
        {
            if (data!=null)
            {
                LightLedELE beam;
                if (i == 0 && currentLed != null)
                {
                    beam = currentLed;
                    
                }
                else
                {
                    beam = ElementManager.Get<LightLedELE>(data.Id, data.Model);
                }
                beam.transform.SetParent(container.transform);
                beam.Data = currentELEData;
                beam.SetColor(color);
                this.AddElement(beam);
            }
        }
        if (!LedHud.ContainsKey(container))
        {
            GameObject ledHud = HudManager.instance.GetHud(container, "Led灯");
            ledHud.name = "LedHud";
            ledHud.transform.localPosition = ledHud.transform.localPosition + new Vector3(0, 2, 0);
            UIEventListener.Get(ledHud).onClick = changeLedS;
            LedHud.Add(container, ledHud);
        }

        AlignTool align = container.GetComponent<AlignTool>();
        align.startAngle = currentELEData.EulerAngles;
        align.endAngle = currentELEData.EulerAngles;
        align.Realign(start, end);
        container.localEulerAngles = new Vector3(0, currentELEData.hRotation, currentELEData.vRotation);
        right.gameObject.SetActive(Data.isShowSide && LightFrameELEGroup.current.Data.isShowMiddle);
        Vector3 pos = container.localPosition;
        pos.z = currentELEData.Position.z;
        pos.x = currentELEData.Position.x;
        pos.y = currentELEData.Position.y;
        container.localPosition = pos;
        SetPosition();
    }
    /// <summary>
    /// Lifts all three rows to the frame group's first child Scale.y plus 1.5; for example, Scale.y
    /// 3 gives y 4.5. Returns early while the frame group has no data, and otherwise needs
    /// childDatas[0] to exist.
    /// </summary>
    public void SetPosition()
    {
        if (LightFrameELEGroup.current.Data==null)
        {
            return;
        }
        middle.transform.localPosition = new Vector3(0,LightFrameELEGroup.current.Data.childDatas[0].Scale.y+1.5f,0);
        left.transform.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y + 1.5f,0 );
        right.transform.localPosition = new Vector3(0, LightFrameELEGroup.current.Data.childDatas[0].Scale.y + 1.5f, 0 );
    }

    /// <summary>
    /// Items flagged cantremove are left alone. Otherwise the item leaves childDatas, its
    /// container's HUD is destroyed and every LED in that container is removed.
    /// </summary>
    public void DeleteMiddle(LightLedELE lightLed)
    {
        if (lightLed.Data.cantremove)
        {
            return;
        }
        Data.childDatas.Remove(lightLed.Data);
        LightLedELE[] lightLeds = lightLed.transform.parent.GetComponentsInChildren<LightLedELE>();
        if (LedHud.ContainsKey(lightLed.transform.parent))
        {
            GameObject ledHud = LedHud[lightLed.transform.parent];
            LedHud.Remove(lightLed.transform.parent);
            Destroy(ledHud.gameObject);
        }
        foreach (var item in lightLeds)
        {
            RemoveElement(item);
        }
    }

    /// <summary>
    /// Removes a side pair: the data item, the twin container's HUD and LEDs, then this container's
    /// HUD and LEDs. The twin is found by child position under the opposite row, using the number
    /// parsed from this container's name.
    /// </summary>
    public void DeleteSide(LightLedELE lightLed)
    {
        if (lightLed.Data.cantremove)
        {
            return;
        }
        Data.childDatas.Remove(lightLed.Data);
        int index = 0;
        if (lightLed.transform.parent.name.Substring(0, 1)=="L")
        {
            // For example, parent Left2 parses to 2 and selects child 2 of right.
            index = int.Parse(lightLed.transform.parent.name.Substring(4));
            LightLedELE[] lightLeds = right.GetChild(index).GetComponentsInChildren<LightLedELE>();
            if (LedHud.ContainsKey(right.transform.GetChild(index).transform))
            {
                GameObject ledHud = LedHud[right.transform.GetChild(index).transform];
                LedHud.Remove(right.transform.GetChild(index).transform);
                Destroy(ledHud.gameObject);
            }
            foreach (var item in lightLeds)
            {
                RemoveElement(item);
            }
        }
        else
        {
            index = int.Parse(lightLed.transform.parent.name.Substring(5));
            LightLedELE[] lightLeds = left.GetChild(index).GetComponentsInChildren<LightLedELE>();
            if (LedHud.ContainsKey(left.transform.GetChild(index).transform))
            {
                GameObject ledHud = LedHud[left.transform.GetChild(index).transform];
                LedHud.Remove(left.transform.GetChild(index).transform);
                Destroy(ledHud.gameObject);
            }
            foreach (var item in lightLeds)
            {
                RemoveElement(item);
            }
        }
        if (LedHud.ContainsKey(lightLed.transform.parent))
        {
            GameObject ledHud = LedHud[lightLed.transform.parent];
            LedHud.Remove(lightLed.transform.parent);
            Destroy(ledHud.gameObject);
        }
        LightLedELE[] lightLeds2 = lightLed.transform.parent.GetComponentsInChildren<LightLedELE>();
        foreach (var item in lightLeds2)
        {
            RemoveElement(item);
        }
    }

    /// <summary>
    /// Adds a copy of the LED's data 2 units lower in Y and rebuilds everything; the copy keeps
    /// isMiddle, so copying a side LED makes a new mirrored pair.
    /// </summary>
    public void CopyDown(LightLedELE lightLed)
    {
        LightLedELEData data;
        Vector3 pos = lightLed.Data.Position;
        pos.y = pos.y - 2;
        data = new LightLedELEData(lightLed.Data.Id,lightLed.Data.Name,lightLed.Data.Model,lightLed.Data.Count,lightLed.Data.Scale, pos, lightLed.Data.EulerAngles, lightLed.Data.Color, lightLed.Data.MapPath, lightLed.Data.Panel,lightLed.Data.ledWidth, lightLed.Data.hRotation, lightLed.Data.vRotation,lightLed.Data.isMiddle);
        Data.childDatas.Add(data);
        // Cleared so the full rebuild keeps no existing LED.
        currentLed = null;
        createLeds();
    }
    /// <summary>
    /// Same as CopyDown, but 2 units higher in Y.
    /// </summary>
    public void CopyUp(LightLedELE lightLed)
    {
        LightLedELEData data;
        Vector3 pos = lightLed.Data.Position;
        pos.y = pos.y + 2;
        data = new LightLedELEData(lightLed.Data.Id, lightLed.Data.Name, lightLed.Data.Model, lightLed.Data.Count, lightLed.Data.Scale, pos, lightLed.Data.EulerAngles, lightLed.Data.Color, lightLed.Data.MapPath, lightLed.Data.Panel, lightLed.Data.ledWidth, lightLed.Data.hRotation, lightLed.Data.vRotation,lightLed.Data.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    /// <summary>
    /// Moves the copy by the width plus 2 in X: width 4 at x 1 gives x 7, which leaves a 2-unit gap
    /// when unrotated.
    /// </summary>
    public void CopyRight(LightLedELE lightLed)
    {
        LightLedELEData data;
        Vector3 pos = lightLed.Data.Position;
        pos.x = pos.x + lightLed.Data.ledWidth+2;
        data = new LightLedELEData(lightLed.Data.Id, lightLed.Data.Name, lightLed.Data.Model, lightLed.Data.Count, lightLed.Data.Scale, pos, lightLed.Data.EulerAngles, lightLed.Data.Color, lightLed.Data.MapPath, lightLed.Data.Panel, lightLed.Data.ledWidth, lightLed.Data.hRotation, lightLed.Data.vRotation, lightLed.Data.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    public void CopyLeft(LightLedELE lightLed)
    {
        LightLedELEData data;
        Vector3 pos = lightLed.Data.Position;
        pos.x = pos.x - lightLed.Data.ledWidth-2;
        data = new LightLedELEData(lightLed.Data.Id, lightLed.Data.Name, lightLed.Data.Model, lightLed.Data.Count, lightLed.Data.Scale, pos, lightLed.Data.EulerAngles, lightLed.Data.Color, lightLed.Data.MapPath, lightLed.Data.Panel, lightLed.Data.ledWidth, lightLed.Data.hRotation, lightLed.Data.vRotation, lightLed.Data.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    /// <summary>
    /// Copy placed 2 units lower in Z.
    /// </summary>
    public void CopyFront(LightLedELE lightLed)
    {
        LightLedELEData data;
        Vector3 pos = lightLed.Data.Position;
        pos.z = pos.z - 2;
        data = new LightLedELEData(lightLed.Data.Id, lightLed.Data.Name, lightLed.Data.Model, lightLed.Data.Count, lightLed.Data.Scale, pos, lightLed.Data.EulerAngles, lightLed.Data.Color, lightLed.Data.MapPath, lightLed.Data.Panel, lightLed.Data.ledWidth, lightLed.Data.hRotation, lightLed.Data.vRotation, lightLed.Data.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    /// <summary>
    /// Copy placed 2 units higher in Z.
    /// </summary>
    public void CopyBehind(LightLedELE lightLed)
    {
        LightLedELEData data;
        Vector3 pos = lightLed.Data.Position;
        pos.z = pos.z +2;
        data=new LightLedELEData(lightLed.Data.Id, lightLed.Data.Name, lightLed.Data.Model, lightLed.Data.Count, lightLed.Data.Scale, pos, lightLed.Data.EulerAngles, lightLed.Data.Color, lightLed.Data.MapPath, lightLed.Data.Panel, lightLed.Data.ledWidth, lightLed.Data.hRotation, lightLed.Data.vRotation, lightLed.Data.isMiddle);
        Data.childDatas.Add(data);
        currentLed = null;
        createLeds();
    }
    /// <summary>
    /// Instantiates the container prefab under this group at the origin with unit scale and adds
    /// the AlignTool the create methods read; callers reparent it afterwards.
    /// </summary>
    private Transform GetContainer()
    {
        GameObject obj = Instantiate(containerPre, transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.AddComponent<AlignTool>();
        return obj.transform;
    }

    /// <summary>
    /// After base handling, records the name of the grandparent of target's transform as targetKey.
    /// </summary>
    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        targetKey = target.transform.parent.parent.name;
    }

    /// <summary>
    /// Resets targetKey to an empty string after base handling.
    /// </summary>
    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);
        targetKey = string.Empty;
    }

    #region VR newModel
    /// <summary>
    /// HUD handler for middle containers: flips isShowM, applies it, then gives middle buttons
    /// alpha 0.4 when hidden and 0.7 when shown. A button counts as middle when its container's
    /// parent is the middle row.
    /// </summary>
    public void changeLed(GameObject btn)
    {
        Data.isShowM = !Data.isShowM;
        ChangeM(Data.isShowM);
        if (!Data.isShowM)
        {
            foreach (var item in LedHud)
            {
                if (item.Key.parent == middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (var item in LedHud)
            {
                if (item.Key.parent == middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }

    /// <summary>
    /// Side counterpart of changeLed: it toggles isShowSide and recolours buttons whose container
    /// is not under middle.
    /// </summary>
    public void changeLedS(GameObject btn)
    {
        Data.isShowSide = !Data.isShowSide;
        ChangeSide(Data.isShowSide);
        if (!Data.isShowSide)
        {
            foreach (var item in LedHud)
            {
                if (item.Key.parent != middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (var item in LedHud)
            {
                if (item.Key.parent != middle) item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
    #endregion
}
