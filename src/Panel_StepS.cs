/*
 * Panel that shows one StepSELE, passed as the first panel argument, and lets the user edit its
 * position, rotation and scale, along with its group's show-step flag. The values are copied into
 * the widgets first. Edits are forwarded to the group's Change method only after a half-second
 * delay, so filling the widgets does not write back into the group.
 */
using Frameworks.Tool;
using UnityEngine;

public class Panel_StepS : PanelBase
{
    StepSELE target;
    StepSELEGroup stepSGroup;

    UILabel nameLabel;
    TweenPosition container_bgTween;
    UIScrollView sv;
    TransformInput ti;

    UIToggle isShowStep;

    /// <summary>
    /// Gate for Change: false while the panel is being filled, and true half a second after Bind.
    /// </summary>
    bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_StepS;

        _openDuration = 0.2F;                                //动画时间（0表示无动画）
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;	     //面板动画风格
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;            //遮罩风格
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        //此处重置Skin就可以
        SetMainSkinPath("Panel/Panel_StepS");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }
    /// <summary>
    /// 入口
    /// </summary>
    private void InitData()
    {
        FindObj();
        Bind();
    }
    /// <summary>
    /// 找众body，Child，sprite，lable等
    /// </summary>
    private void FindObj()
    {
        //找菜单层
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();

        nameLabel   = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv   = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        // The transform fields and the toggle both route to the same Change method; the toggle
        // binds it by name.
        ti.OnValueChangeEvent.AddListener(Change);

        isShowStep = sv.transform.Find("IsShowStep").GetComponent<UIToggle>();
        EventDelegate ed = new EventDelegate(this, "Change");
        isShowStep.onChange.Add(ed);
    }

    /// <summary>
    /// 绑定
    /// </summary>
    private void Bind()
    {
        //初始化数据
        canUpdateInfo = false;
        UpdateInfo();
        // Drops any SetUpdateStepS still pending from an earlier Bind before scheduling a new one.
        CancelInvoke();
        Invoke("SetUpdateStepS", 0.5f);
        sv.ResetPosition();
    }

    void UpdateInfo()
    {
        // Requires _panelArgs[0] to be a StepSELE whose group is a StepSELEGroup; otherwise the
        // as-casts give null and the following lines throw.
        target = _panelArgs[0] as StepSELE;
        stepSGroup = target.group as StepSELEGroup;
        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position, target.Data.EulerAngles ,target.Data.Scale);
        isShowStep.value = stepSGroup.Data.isShowStepS;
    }

    void SetUpdateStepS()
    {
        canUpdateInfo = true;
    }

    void Change()
    {
        if(!canUpdateInfo)
        {
            return;
        }
        stepSGroup.Change(target,ti.posV,ti.rotV,ti.scaV,isShowStep.value);
    }

}
