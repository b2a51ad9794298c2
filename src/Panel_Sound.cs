/*
 * Edits one speaker element taken from the first panel argument: its name, count and transform.
 * The transform input and the count label both feed the same Change. Once the half-second guard
 * set by Bind has passed, Change sends count and transform to the SoundELEGroup in one call.
 * Buttons run the group's CopyF and CopyB on the target, or delete it unless its data has
 * cantremove set; each of these that goes through closes the panel.
 */
using UnityEngine;

public class Panel_Sound : PanelBase
{
    private TweenPosition container_bgTween;
    private SoundELE target;
    private SoundELEGroup soundGroup;
    private UILabel nameLabel;
    private UIScrollView sv;
    private TransformInput ti;
    private OnClickButton1 subtract;
    private OnClickButton1 copyF;
    private OnClickButton1 copyB;
    private InputLabel count;

    private bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Sound;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Sound");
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
    private void Bind()
    {
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        // Until SetUpdateSound runs, Change discards every event, including any raised while count
        // and transform are being filled from the element's data.
        Invoke("SetUpdateSound", 0.5f);
        sv.ResetPosition();
    }
    private void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);
        subtract = sv.transform.Find("Count/Subtract").GetComponent<OnClickButton1>();
        subtract.OnClickEvent.AddListener(Delete);
        count = sv.transform.Find("Num").GetComponent<InputLabel>();
        count.OnValueChangeEvent.AddListener(Change);

        copyF = sv.transform.Find("Count/CopyF").GetComponent<OnClickButton1>();
        copyF.OnClickEvent.AddListener(CopyF);
        copyB = sv.transform.Find("Count/CopyB").GetComponent<OnClickButton1>();
        copyB.OnClickEvent.AddListener(CopyB);
    }

    private void UpdateInfo()
    {
        target = _panelArgs[0] as SoundELE;
        soundGroup = target.group as SoundELEGroup;
        nameLabel.text = target.Data.Name;
        // Count is filled before the transform. Change ignores both at this point because
        // canUpdateInfo is still false.
        count.value = target.Data.Count;
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
    }

    private void SetUpdateSound()
    {
        canUpdateInfo = true;
    }

    private void Delete()
    {
        // A speaker marked cantremove shows a tip and returns without deleting anything or closing
        // the panel.
        if (target.Data.cantremove)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该音响");
            return;
        }
        soundGroup.Delete(target);
        Close();
    }
    private void CopyF()
    {
        soundGroup.CopyF(target);
        Close();
    }
    private void CopyB()
    {
        soundGroup.CopyB(target);
        Close();
    }
    private void Change()
    {
        if (!canUpdateInfo)
        {
            return;
        }
        // The count is cast to int before it is sent. If the label holds a fractional value, the
        // fraction is dropped, so 2.7 becomes 2.
        soundGroup.Change(target, (int)count.value, ti.posV, ti.rotV, ti.scaV);
    }
}
