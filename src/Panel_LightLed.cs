/*
 * Edits one LightLedELE. FindObj wires eight numeric inputs and a color picker to Change, and five
 * buttons to delete and copy actions. UpdateInfo loads the element's data and adapts the panel to
 * where the element sits; every action goes through the element's LightLedELEGroup. When the
 * element's grandparent object is "Middle", the X and the two rotation inputs are hidden and the
 * left/right buttons become forward/backward copies; "Left" and "Right" restore the default
 * layout. Delete and copy close the panel once the group call returns, while value edits keep it
 * open, and Change is muted for half a second after Bind.
 */
using UnityEngine;

public class Panel_LightLed : PanelBase
{
    private TweenPosition container_bgTween;

    private LightLedELE target;
    private LightLedELEGroup lightLedGroup;

    private UILabel nameLabel;

    private UIScrollView sv;
    private Transform gr;

    private ColorPicker colorType;
    private InputLabel num;
    private InputLabel length;
    private InputLabel posX;
    private InputLabel posZ;
    private InputLabel posY;
    private InputLabel hRotation;
    private InputLabel vRotation;
    private InputLabel eulerAnglesXLable;

    private OnClickButton1 delate;
    private OnClickButton1 copyL;
    private OnClickButton1 copyR;
    private OnClickButton1 copyD;
    private OnClickButton1 copyU;

    private UILabel label;
    private UILabel label2;
    #region 初始化相关方法
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_LightLed;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_LightLed");
    }

    // 打开面板
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    private void InitData()
    {
        FindObj();
        Bind();
    }

    /// <summary>
    /// False from each Bind until the delayed SetUpdateLightLed runs. In that window Change returns
    /// at once, so values loaded by UpdateInfo are not echoed back to the group.
    /// </summary>
    private bool canUpdateInfo;

    private void Bind()
    {
        canUpdateInfo = false;

        UpdateInfo();

        // Drops any pending flip from an earlier Bind so the half-second window restarts here.
        CancelInvoke();
        Invoke("SetUpdateLightLed", 0.5f);

        sv.ResetPosition();

    }

    /// <summary>
    /// 初始化所有列表
    /// </summary>
    void FindObj()
    {
        #region 调整面板
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();

        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();

        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();

        gr = sv.transform.Find("Grid");

        num = gr.transform.Find("Num").GetComponent<InputLabel>();
        num.OnValueChangeEvent.AddListener(Change);

        length = gr.transform.Find("Length").GetComponent<InputLabel>();
        length.OnValueChangeEvent.AddListener(Change);

        posX = gr.transform.Find("PosX").GetComponent<InputLabel>();
        posX.OnValueChangeEvent.AddListener(Change);

        posZ = gr.transform.Find("PosZ").GetComponent<InputLabel>();
        posZ.OnValueChangeEvent.AddListener(Change);

        posY = gr.transform.Find("PosY").GetComponent<InputLabel>();
        posY.OnValueChangeEvent.AddListener(Change);

        hRotation = gr.transform.Find("HRotation").GetComponent<InputLabel>();
        hRotation.OnValueChangeEvent.AddListener(Change);

        vRotation = gr.transform.Find("VRotation").GetComponent<InputLabel>();
        vRotation.OnValueChangeEvent.AddListener(Change);

        eulerAnglesXLable = gr.transform.Find("EulerAnglesXLabel").GetComponent<InputLabel>();
        eulerAnglesXLable.OnValueChangeEvent.AddListener(Change);

        colorType = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();
        colorType.OnValueChangeEvent.AddListener(Change);
        #endregion

        // Every button is looked up under the same "Count" child of the scroll view. The two
        // caption labels belong to the left and right copy buttons and are rewritten in UpdateInfo
        // when those handlers are swapped.
        delate = sv.transform.Find("Count").transform.Find("Subtract").GetComponent<OnClickButton1>();
        delate.OnClickEvent.AddListener(DeleteBeamLight);
        copyD = sv.transform.Find("Count").transform.Find("AddD").GetComponent<OnClickButton1>();
        copyD.OnClickEvent.AddListener(CopyDownBeamLight);
        copyU = sv.transform.Find("Count").transform.Find("AddU").GetComponent<OnClickButton1>();
        copyU.OnClickEvent.AddListener(CopyUpBeamLight);
        copyL = sv.transform.Find("Count").transform.Find("AddL").GetComponent<OnClickButton1>();
        label = sv.transform.Find("Count").transform.Find("Label (3)").GetComponent<UILabel>();
        copyL.OnClickEvent.AddListener(CopyLeftBeamLight);
        copyR = sv.transform.Find("Count").transform.Find("AddR").GetComponent<OnClickButton1>();
        label2 = sv.transform.Find("Count").transform.Find("Label (4)").GetComponent<UILabel>();
        copyR.OnClickEvent.AddListener(CopyRightBeamLight);
    }
    #endregion

    private void UpdateInfo()
    {
        // The first argument must be a LightLedELE whose group is a LightLedELEGroup. Otherwise
        // 'as' yields null and a later member access throws.
        target = _panelArgs[0] as LightLedELE;
        lightLedGroup = target.group as LightLedELEGroup;

        nameLabel.text = target.Data.Name;

        num.value = target.Data.Count;
        num.valueLabel.text = target.Data.Count.ToString();

        length.value = target.Data.ledWidth;
        length.valueLabel.text = target.Data.ledWidth.ToString();

        posX.value = target.Data.Position.x;
        posX.valueLabel.text = target.Data.Position.x.ToString();

        posY.value = target.Data.Position.y;
        posY.valueLabel.text = target.Data.Position.y.ToString();

        posZ.value = target.Data.Position.z;
        posZ.valueLabel.text = target.Data.Position.z.ToString();

        hRotation.value = target.Data.hRotation;
        hRotation.valueLabel.text = target.Data.hRotation.ToString();

        vRotation.value = target.Data.vRotation;
        vRotation.valueLabel.text = target.Data.vRotation.ToString();

        eulerAnglesXLable.value = target.Data.EulerAngles.x;
        eulerAnglesXLable.valueLabel.text = target.Data.EulerAngles.x.ToString();

        // With isWorking cleared, Change resends the stored color instead of the picker's value.
        colorType.isWorking = false;
        colorType.SetColor(target.Data.Color);

        // Exact name match on the grandparent. The Middle branch returns early, so the Left/Right
        // branch never also runs.
        if (target.transform.parent.parent.name == "Middle")
        {

            hRotation.gameObject.SetActive(false);
            vRotation.gameObject.SetActive(false);
            posX.gameObject.SetActive(false);
            copyL.OnClickEvent.RemoveAllListeners();
            copyL.OnClickEvent.AddListener(CopyFrontBeamLight);
            label.text = "向前复制";
            copyR.OnClickEvent.RemoveAllListeners();
            copyR.OnClickEvent.AddListener(CopyBehind);
            label2.text = "向后复制";

            return;
        }
        // Restores the hidden inputs and the default handlers. Removing before re-adding leaves
        // one handler per button rather than the two that FindObj plus this branch would give. For
        // any other grandparent name neither branch runs: the inputs keep their current active
        // state and the buttons keep FindObj's bindings.
        if (target.transform.parent.parent.name == "Left" || target.transform.parent.parent.name == "Right")
        {
            hRotation.gameObject.SetActive(true);
            vRotation.gameObject.SetActive(true);
            posX.gameObject.SetActive(true);
            copyL.OnClickEvent.RemoveAllListeners();
            copyL.OnClickEvent.AddListener(CopyLeftBeamLight);
            label.text = "向左复制";
            copyR.OnClickEvent.RemoveAllListeners();
            copyR.OnClickEvent.AddListener(CopyRightBeamLight);
            label2.text = "向右复制";
        }

    }
    private void SetUpdateLightLed()
    {
        canUpdateInfo = true;
    }
    public void DeleteBeamLight()
    {
        // A protected element shows a tip and returns before Close, so the panel stays open.
        if (target.Data.cantremove)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该LED灯");
            return;
        }
        // Chooses the group's delete method from the first character of the direct parent's name,
        // not the grandparent used in UpdateInfo. A parent named "Middle" takes DeleteMiddle; any
        // other name, including one starting with lowercase "m", takes DeleteSide. An empty name
        // makes Substring throw.
        if (target.transform.parent.name.Substring(0, 1) == "M")
            lightLedGroup.DeleteMiddle(target);
        else
            lightLedGroup.DeleteSide(target);
        Close();
    }
    /// <summary>
    /// Each copy handler asks the group to copy the element in one direction and then closes the
    /// panel.
    /// </summary>
    public void CopyDownBeamLight()
    {
        lightLedGroup.CopyDown(target);
        Close();
    }
    public void CopyUpBeamLight()
    {
        lightLedGroup.CopyUp(target);
        Close();
    }
    public void CopyLeftBeamLight()
    {
        lightLedGroup.CopyLeft(target);
        Close();
    }
    public void CopyRightBeamLight()
    {
        lightLedGroup.CopyRight(target);
        Close();
    }
    public void CopyFrontBeamLight()
    {
        lightLedGroup.CopyFront(target);
        Close();
    }
    public void CopyBehind()
    {
        lightLedGroup.CopyBehind(target);
        Close();
    }
    void Change()
    {
        if (!canUpdateInfo)
            return;

        Color color = colorType.isWorking ? colorType.value : target.Data.Color;

        // Arguments go positionally: count, width, X, Y, Z, horizontal and vertical rotation,
        // euler X, then color. The count is truncated, so 4.9 sends 4. In the Middle layout the
        // hidden inputs still send the values UpdateInfo loaded.
        lightLedGroup.Change(target, (int)num.value, length.value, posX.value, posY.value, posZ.value, hRotation.value, vRotation.value, eulerAnglesXLable.value, color);
    }
}
