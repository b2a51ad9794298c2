/*
 * Keeps the background elements under main in step with a BackgroundELEGroupData. Assigning Data
 * rebuilds every child element from childDatas. Each Change overload edits the data or the scene
 * and then calls the parameterless Change, which applies main's visibility before the base group
 * refresh. Every background gets one hud button, tracked in BgHud, and clicking it toggles
 * isShowBackground through changeBg.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class BackgroundELEGroup:ElementGroup
{
    /// <summary>
    /// Awake sets this, so it points to the group that woke most recently.
    /// </summary>
    public static BackgroundELEGroup current;

    protected BackgroundELEGroupData m_Data;

    public GameObject main;

    /// <summary>
    /// 背景hud
    /// </summary>
    protected Dictionary<BackgroundELE, GameObject> BgHud = new Dictionary<BackgroundELE, GameObject>();

    protected override void Awake()
    {
        current = this;
        base.Awake();
    }

    public  BackgroundELEGroupData Data
    {
        get { return m_Data; }
        set
        {
            // Both fields are set before the rebuild because createBackgrounds reads
            // Data.childDatas.
            m_Data = value;
            base.Data = value;

            createBackgrounds();
        }
    }

    public override void Change()
    {
        main.SetActive(Data.isShowBackground);

        base.Change();
    }

    public  void Change(bool isShowBackground)
    {
        Data.isShowBackground = isShowBackground;

        Change();
    }

    public void Change(BackgroundELE background,string texturePath)
    {
        background.Data.MapPath = texturePath;
        background.SetMap(texturePath);

        Change();
    }

    /// <summary>
    /// The Y scale is fixed at 0.1, so length and height go to local X and Z; for example, length 8
    /// and height 4 give (8, 0.1, 4). Every background is then rebuilt from childDatas.
    /// </summary>
    public void Change(BackgroundELE background,Vector3 position,float length,float height)
    {
        background.Data.Position = position;

        background.Data.Scale = new Vector3(length, 0.1f, height);

        createBackgrounds();

        Change();
    }

    void createBackgrounds()
    {
        // The true argument includes inactive children, so backgrounds are still found and removed
        // while main is hidden.
        BackgroundELE[] backgrounds = main.GetComponentsInChildren<BackgroundELE>(true);
        foreach (BackgroundELE background in backgrounds) RemoveElement(background);

        foreach (BackgroundELEData data in Data.childDatas)
        {
            createBackground(data);
        }
    }

    void createBackground(BackgroundELEData data)
    {
        BackgroundELE background = ElementManager.Get<BackgroundELE>(data.Id, data.Model);
        background.transform.SetParent(main.transform);
        background.Data = data;
        background.transform.localScale = data.Scale;
        background.transform.localPosition = data.Position;
        main.SetActive(Data.isShowBackground);

        AddElement(background);

        //背景悬浮窗口
       Transform hudTran= background.hudTran;
        // BgHud is keyed by element, so a background that already has a hud does not get a second
        // one.
        if (!BgHud.ContainsKey(background))
        {
         GameObject Hud= HudManager.instance.GetHud(hudTran, "背景");
            Hud.name = "BgHud";
            UIEventListener.Get(Hud).onClick = changeBg;
            BgHud.Add(background, Hud);
        }
    }
    /// <summary>
    /// 修改背景是否显示
    /// </summary> 
    public void changeBg(GameObject btn)
    {
        // Flips visibility, then tints every hud button: alpha 0.4 when hidden and 0.7 when shown.
        Data.isShowBackground = !Data.isShowBackground;
        Change();
        foreach (var Bg in BgHud)
        {
            Bg.Value.GetComponent<UIButton>().defaultColor = new Color(0,1,1,Data.isShowBackground == false ? 0.4f : 0.7f);
        }

    }
}
