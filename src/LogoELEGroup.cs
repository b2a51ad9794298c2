/*
 * Builds logo elements under main from LogoELEGroupData and keeps them placed, scaled and coloured
 * from the first child data of StageElEGroup.current. Assigning Data or changing a logo's length
 * rebuilds all logos, while a texture change updates only that logo. The logos are visible only
 * when isShowLogo and the stage's isShowStage are both true, and a HUD button per logo toggles
 * isShowLogo.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 舞台的组件组
/// </summary>
public class LogoELEGroup : ElementGroup
{
    /// <summary>
    /// 当前
    /// </summary>
    public static LogoELEGroup current;
    /// <summary>
    /// 数据
    /// </summary>
    protected LogoELEGroupData m_Data;
    /// <summary>
    /// 主面光
    /// </summary>
    public GameObject main;
    /// <summary>
    /// logoHud
    /// </summary>
    protected Dictionary<LogoELE, GameObject> LogHud = new Dictionary<LogoELE, GameObject>();
    /// <summary>
    /// 构造函数
    /// </summary>
    public LogoELEGroup() { }
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Awake()
    {
        current = this;
        // Empties the HUD map before base initialisation.
        LogHud.Clear();
        base.Awake();
    }
    /// <summary>
    /// 数据
    /// </summary>
    public LogoELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            base.Data = value;
            createLogos();
        }
    }
    /// <summary>
    /// 改变
    /// </summary>
    public override void Change()
    {
        main.SetActive(Data.isShowLogo && StageElEGroup.current.Data.isShowStage);
        base.Change();
    }
    public void Change(bool isShowLogo)
    {
        Data.isShowLogo = isShowLogo;
        Change();
    }
    #region 独立改变
    public void Change(LogoELE logo, string texturePath)
    {
        logo.Data.MapPath = texturePath;
        logo.SetMap(texturePath);
        Change();
    }
    public void Change(LogoELE logo, float length)
    {
        // Length becomes the X scale, and all logos are rebuilt because createLogo is where scale
        // is applied.
        logo.Data.Scale = new Vector3(length, 1, 1);
        createLogos();
        Change();
    }
    #endregion
    /// <summary>
    /// 创建Logo灯
    /// </summary>
    private void createLogos()
    {
        LogoELE[] logos = main.GetComponentsInChildren<LogoELE>(true);
        foreach (var logo in logos)
        {
            this.RemoveElement(logo);
        }
        foreach (var item in Data.childDatas)
        {
            createLogo(item);
        }
    }
    private void createLogo(LogoELEData data)
    {
        LogoELE logo = ElementManager.Get<LogoELE>(data.Id, data.Model);
        logo.transform.SetParent(main.transform);
        logo.Data = data;
        logo.transform.localScale = new Vector3(data.Scale.x, 1, 1);
        // Each logo is turned 180 degrees about Y, and only the X scale comes from data.
        logo.transform.localEulerAngles = new Vector3(0, 180, 0);
        main.SetActive(Data.isShowLogo && StageElEGroup.current.Data.isShowStage);
        SetPosition();
        this.AddElement(logo);
        Transform logoHudTran = logo.hudTran;
        if (!LogHud.ContainsKey(logo))
        {
            GameObject logHud = HudManager.instance.GetHud(logoHudTran, "斜坡");
            logHud.name = "LogHud";
            UIEventListener.Get(logHud).onClick = changeLogo;
            LogHud.Add(logo, logHud);
        }
    }
    public void SetPosition()
    {
        // main sits at the stage's Position.z minus Scale.z and is scaled in Y and Z by 2.5 times
        // the stage's Scale.y, so Scale.y 2 gives 5. Every child of main must carry a LogoELE,
        // which takes the stage's colour.
        main.transform.localPosition = new Vector3(0, 0, -StageElEGroup.current.Data.childDatas[0].Scale.z+StageElEGroup.current.Data.childDatas[0].Position.z);
        main.transform.localScale = new Vector3(1, StageElEGroup.current.Data.childDatas[0].Scale.y*2.5f,  StageElEGroup.current.Data.childDatas[0].Scale.y * 2.5f);
        foreach (Transform item in main.transform)
        {
            item.GetComponent<LogoELE>().SetColor(StageElEGroup.current.Data.childDatas[0].Color);
        }
    }
    #region VR newModel
    public void changeLogo(GameObject btn)
    {
        Data.isShowLogo = !Data.isShowLogo;
        Change();
        foreach (var item in LogHud)
        {
            // Button alpha is 0.4 while logos are hidden and 0.7 while shown.
            item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, Data.isShowLogo == false ? 0.4f : 0.7f);
        }
    }
    #endregion
}
