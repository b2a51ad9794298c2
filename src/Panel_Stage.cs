/*
 * Edits one stage element taken from the first panel argument: its name, transform and colour. The
 * transform input and the colour picker both call Change. Change is blocked for half a second
 * after Bind, then sends transform and colour to the StageElEGroup together. The picker's
 * isWorking flag decides whether the picker's colour or the stored one is sent.
 */
using UnityEngine;

public class Panel_Stage : PanelBase
{
    private StageElE target;
    private StageElEGroup stageGroup;
    private UILabel nameLabel;
    private TweenPosition container_bgTween;
    private UIScrollView sv;
    private TransformInput ti;
    private ColorPicker cp;
    private bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Stage;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Stage");
    }
   
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    #region 初始化相关

    private void InitData()
    {
        FindObj();
        Bind();
    }

    #endregion
    private void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);
        cp = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();
        cp.OnValueChangeEvent.AddListener(Change);
    }

    private void Bind()
    {
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        // Change is enabled by name after 0.5 s; any earlier timer on this panel is cancelled
        // first.
        Invoke("SetUpdateStage", 0.5f);
        sv.ResetPosition();
    }

    private void UpdateInfo()
    {
        target = _panelArgs[0] as StageElE;
        stageGroup = target.group as StageElEGroup;
        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
        // isWorking is cleared before SetColor, so Change keeps sending the element's stored
        // colour until isWorking becomes true.
        cp.isWorking = false;
        cp.SetColor(target.Data.Color);
    }

    private void SetUpdateStage()
    {
        canUpdateInfo = true;
    }

    private void Change()
    {
        if (!canUpdateInfo)
        {
            return;
        }
        // Example: after a position edit with isWorking false, the stored colour is sent again
        // unchanged, so a move alone never alters the colour.
        Color color = cp.isWorking ? cp.value : target.Data.Color;
        stageGroup.Change(target, ti.posV, ti.rotV, ti.scaV, color);
    }
}
