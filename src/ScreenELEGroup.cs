/*
 * Builds screen elements under middle from ScreenELEGroupData, places each by its data and lifts
 * the row to the top of the stage's first child data. A texture change updates one screen, while a
 * change to position, rotation or scale writes the data and rebuilds every screen and HUD button.
 * A HUD button per screen toggles isShowScreen, which alone controls visibility.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 屏的组件组
/// </summary>
public class ScreenELEGroup : ElementGroup
{
    /// <summary>
    /// 当前
    /// </summary>
    public static ScreenELEGroup current;
    /// <summary>
    /// 数据
    /// </summary>
    protected ScreenELEGroupData m_Data;
    /// <summary>
    /// 中间
    /// </summary>
    public GameObject middle;
    /// <summary>
    /// screenHud
    /// </summary>
    protected Dictionary<ScreenELE, GameObject> ScreenHud = new Dictionary<ScreenELE, GameObject>();
    /// <summary>
    /// 构造函数
    /// </summary>
    public ScreenELEGroup() { }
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
    public ScreenELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            base.Data = value;
            createScreens();
        }
    }
    /// <summary>
    /// 改变
    /// </summary>
    public override void Change()
    {
        middle.SetActive(Data.isShowScreen);
        base.Change();
    }
    #region 独立改变
    public void Change(ScreenELE screenELE, string texturePath)
    {
        screenELE.Data.MapPath = texturePath;
        screenELE.SetMap(texturePath);
        Change();
    }
    /// <summary>
    /// Writes the new values, then rebuilds all screens, since createScreen is where position and
    /// rotation are applied.
    /// </summary>
    public void Change(ScreenELE screenELE, Vector3 position, Vector3 rotation, Vector3 scale)
    {
        screenELE.Data.Position = position;
        screenELE.Data.Scale = scale;
        screenELE.Data.EulerAngles = rotation;
        createScreens();
        Change();
    }
    #endregion
    /// <summary>
    /// 创建屏灯
    /// </summary>
    private void createScreens()
    {
        ScreenELE[] screens = middle.GetComponentsInChildren<ScreenELE>(true);
        foreach (var screen in screens)
        {
            this.RemoveElement(screen);
        }
        // Destroys and clears all HUD buttons so each rebuilt screen gets a fresh one.
        foreach (var item in ScreenHud) Destroy(item.Value);
        ScreenHud.Clear();
        foreach (var item in Data.childDatas)
        {
            createScreen(item);
        }
    }
    private void createScreen(ScreenELEData data)
    {
        ScreenELE screen = ElementManager.Get<ScreenELE>(data.Id, data.Model);
        screen.transform.SetParent(middle.transform);
        screen.Data = data;
        screen.transform.localPosition = new Vector3(data.Position.x, data.Position.y, data.Position.z);
        // Only Y and negated Z of the stored rotation are used, and X is dropped.
        screen.transform.localEulerAngles = new Vector3(0, data.EulerAngles.y, -data.EulerAngles.z);
        this.AddElement(screen);
        // The row height is the stage's Scale.y plus Position.y, so 3 + 1 gives 4; it is set
        // again, with the same value, for each screen.
        SetPosition(StageElEGroup.current.Data.childDatas[0].Scale.y + StageElEGroup.current.Data.childDatas[0].Position.y);
        Transform screenHudTran = screen.hudTran;
        if (!ScreenHud.ContainsKey(screen))
        {
            GameObject screenHud = HudManager.instance.GetHud(screenHudTran, "主屏");
            screenHud.name = "ScreenHud";
            UIEventListener.Get(screenHud).onClick = changeScreen;
            ScreenHud.Add(screen, screenHud);
        }
    }
    public void SetPosition(float posY)
    {
        middle.transform.localPosition =new Vector3(0,posY,0);
    }

    #region VR newModel
    public void changeScreen(GameObject btn)
    {
        Data.isShowScreen = !Data.isShowScreen;
        Change();
        foreach (var item in ScreenHud)
        {
            // Button alpha is 0.4 while screens are hidden and 0.7 while shown.
            item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, Data.isShowScreen == false ? 0.4f : 0.7f);
        }
    }
    #endregion
}
