/*
 * Loading screen that loops a progress bar and closes itself once DataMgr reports it is
 * initialized. When opened after a login, as LoginSuccess in Panel_Login does, it loads the data
 * file, closes at once and shows the main working panels.
 */
using UnityEngine;

public class Panel_Loding : PanelBase
{
    private UISlider proBar;//进度条

    private bool isStart = false;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Loding;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Loding");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }
    /// <summary>
    /// The bar fills at half a unit per second, so it restarts from 0 about every two seconds when
    /// it reaches exactly 1; the null check skips frames before InitData has found the bar.
    /// </summary>
    void Update()
    {
        if (proBar == null)
            return;
        proBar.value += Time.deltaTime * 0.5f;
        if (proBar.value == 1)
            proBar.value = 0;
        if (DataMgr.IsInited)
        {
            Close();
        }
    }
    void InitData()
    {
        proBar = skin.transform.Find("ProBar").GetComponent<UISlider>();


        // Already initialized: return here and let Update close the panel on its next frame.
        if (DataMgr.IsInited)
        {
            return;
        }
        if (DataMgr.IsLogin)
        {
            DataMgr.GetInstance.LoadDsyFile(true);
            Close();
            OpenPanel();
        }
    }
    void OpenPanel()
    {
        PanelMgr pm = PanelMgr.GetInstance;
        pm.ShowPanel(PanelName.Panel_Price);
        pm.ShowPanel(PanelName.Panel_IO);
        pm.ShowPanel(PanelName.Panel_Toggle,false);     
        pm.ShowPanel(PanelName.Panel_Ar);
    }
}
