/*
 * Keeps the human models of the scene. Setting Data discards the HumanELE children under main and
 * builds one per entry in childDatas, each with a HUD button. Edits, copies and deletions write to
 * the element's data first, then to its transform or to childDatas, and Change shows or hides main
 * from isShowHuman. The last instance to wake is kept in current.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 人物的组件组
/// </summary>
public class HumanELEGroup : ElementGroup
{
    /// <summary>
    /// 当前
    /// </summary>
    public static HumanELEGroup current;
    /// <summary>
    /// 数据
    /// </summary>
    protected HumanELEGroupData m_Data;
    /// <summary>
    /// 人物的容器
    /// </summary>
    public GameObject main;
    /// <summary>
    /// humanHud
    /// </summary>
    protected Dictionary<HumanELE, GameObject> HumanHud = new Dictionary<HumanELE, GameObject>();
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public HumanELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            // The data is stored on both this class and the base before rebuilding, since
            // createHumans reads Data.childDatas.
            base.Data = value;
            createHumans();
        }
    }
    /// <summary>
    /// 改变
    /// </summary>
    public override void Change()
    {
        // Data must already be set; main's active state follows isShowHuman.
        main.SetActive(Data.isShowHuman);
        base.Change();
    }
    #region 独立改变
    public void Change(HumanELE humanELE, string texturePath)
    {
        humanELE.Data.MapPath = texturePath;
        humanELE.SetMap(texturePath);
        Change();
    }
    public void Change(HumanELE humanELE, Vector3 position, Vector3 rotation, Vector3 scale)
    {
        humanELE.Data.Position = position;
        humanELE.Data.EulerAngles = rotation;
        humanELE.Data.Scale = scale;
        humanELE.transform.localPosition = position;
        humanELE.transform.localEulerAngles = rotation;
        humanELE.transform.localScale = scale;
        Change();
    }
    #endregion
    /// <summary>
    /// 删除人物
    /// </summary>
    public void Delete(HumanELE humanELE)
    {
        // Humans marked cantremove are kept, along with their data and HUD.
        if (humanELE.Data.cantremove)
            return;
        Data.childDatas.Remove(humanELE.Data);
        if (HumanHud.ContainsKey(humanELE))
        {
            GameObject hud = HumanHud[humanELE];
            HumanHud.Remove(humanELE);
            Destroy(hud.gameObject);
        }
        RemoveElement(humanELE);
    }
    /// <summary>
    /// 复制人物
    /// </summary>
    public void Copy(HumanELE humanELE)
    {
        HumanELEData humanData = humanELE.Data;
        Vector3 temp = humanData.Position;
        temp.z = temp.z + 1;
        // The copy shares everything but position, which moves one unit along z: a human at (2, 0,
        // 3) is copied to (2, 0, 4).
        HumanELEData tempData = new HumanELEData(humanData.Id, humanData.Name, humanData.Model, humanData.Count, humanData.Scale, temp, humanData.EulerAngles, humanData.Color, humanData.MapPath, humanData.Panel);
        Data.childDatas.Add(tempData);
        createHuman(tempData);
    }
    /// <summary>
    /// 创建人物
    /// </summary>
    private void createHumans()
    {
        // Passing true also finds humans on inactive objects, so hidden humans are removed too.
        HumanELE[] humans = main.GetComponentsInChildren<HumanELE>(true);
        foreach (var human in humans)
        {
            this.RemoveElement(human);
        }
        //旧的按钮跟着回收的人物，要销毁
        foreach (var item in HumanHud)
        {
            Destroy(item.Value);
        }
        HumanHud.Clear();
        foreach (var item in Data.childDatas)
        {
            createHuman(item);
        }
        // Humans stand on top of the first stage element: a stage with Position.y 1 and Scale.y
        // 0.5 lifts main to y 1.5. This needs StageElEGroup.current with at least one child data.
        SetPosition(StageElEGroup.current.Data.childDatas[0].Scale.y + StageElEGroup.current.Data.childDatas[0].Position.y);
    }
    private void createHuman(HumanELEData data)
    {
        HumanELE human = ElementManager.Get<HumanELE>(data.Id, data.Model);
        human.transform.SetParent(main.transform);
        human.Data = data;
        this.AddElement(human);
        Transform humanHudTran = human.hudTran;
        // Each human gets one HUD button, made only if that element has none yet.
        if (!HumanHud.ContainsKey(human))
        {
            GameObject humanHud = HudManager.instance.GetHud(humanHudTran, "人物");
            humanHud.name = "HumanHud";
            // Clicking any human's HUD toggles all humans at once.
            UIEventListener.Get(humanHud).onClick = changeHuman;
            HumanHud.Add(human, humanHud);
        }
    }
    public void SetPosition(float posY)
    {
        main.transform.localPosition = new Vector3(0, posY, 0);
    }

    #region VR newModel
    public void changeHuman(GameObject btn)
    {
        Data.isShowHuman = !Data.isShowHuman;
        Change();
        foreach (var item in HumanHud)
        {
            // All HUD buttons dim to alpha 0.4 while humans are hidden and show 0.7 while they are
            // shown.
            item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, Data.isShowHuman == false ? 0.4f : 0.7f);
        }
    }
    #endregion
}
