/*
 * Edits one step element taken from the first panel argument: its name, transform and a show-steps
 * toggle. The toggle reflects isShowStepF on the StepFELEGroup's data, not on the element. The
 * toggle's change goes to the same Change as the transform input. After Bind's half-second guard,
 * Change sends the transform and the toggle state to the group together.
 */
using UnityEngine;

public class Panel_StepF : PanelBase
{
    private StepFELE target;
    private StepFELEGroup stepFGroup;
    private UILabel nameLabel;
    private TweenPosition container_bgTween;
    private UIScrollView sv;
    private TransformInput ti;
    private UIToggle isShowStep;

    private bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_StepF;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_StepF");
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
        isShowStep = sv.transform.Find("IsShowStep").GetComponent<UIToggle>();

        // NGUI resolves this handler by its name string, so renaming Change breaks the toggle
        // without a compile error.
        EventDelegate myEvent = new EventDelegate(this,"Change");
        isShowStep.onChange.Add(myEvent);
    }

    private void Bind()
    {
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        Invoke("SetUpdateStepF", 0.5f);
        sv.ResetPosition();
    }

    private void UpdateInfo()
    {
        target = _panelArgs[0] as StepFELE;
        stepFGroup = target.group as StepFELEGroup;
        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position,target.Data.EulerAngles,target.Data.Scale);
        // Setting the toggle here can raise onChange, but Change ignores it because canUpdateInfo
        // is still false.
        isShowStep.value=stepFGroup.Data.isShowStepF;
    }

    private void SetUpdateStepF()
    {
        canUpdateInfo = true;
    }

    private void Change()
    {
        if (!canUpdateInfo)
        {
            return;
        }
        // The toggle's current value is sent with every transform edit, as well as when the toggle
        // itself changes.
        stepFGroup.Change(target, ti.posV, ti.rotV, ti.scaV,isShowStep.value);
    }
}
