/*
 * Edits one element of the second beam-light kind with the same flow as the first beam-light
 * panel. FindObj wires the grid inputs and color picker to Change and the count buttons to delete
 * and copy. UpdateInfo fills the inputs from the element's data, and a 0.5 s timer then enables
 * write-back. This panel has no Euler X or Z-angle inputs, no layout switch by hierarchy, and a
 * single Delete on LightBeam1ELEGroup. Each edit resends every input value to the group in one
 * Change call.
 */
using UnityEngine;

public class Panel_LightBeam1 : PanelBase
{

    //界面中包含元素

    //渐渐显形的控件(动画控件)
    private TweenPosition container_bgTween;
    //创建的对象 touchInfo
    private LightBeam1ELE target;
    //LightBeamELEGroup
    private LightBeam1ELEGroup lightBeamGroup;

    //界面上显示的信息
    private UILabel nameLabel;
    private UIScrollView sv;    //滚动视图
    /// <summary>
    /// Grid transform under the scroll view that holds the numeric input rows.
    /// </summary>
    private Transform gr;
    private ColorPicker colorType;
    //灯数量
    private InputLabel num;
    //灯宽度
    private InputLabel length;
    //X轴显示的坐标
    private InputLabel posX;
    //z轴显示的坐标
    private InputLabel posZ;
    //y轴显示的坐标
    private InputLabel posY;
    //灯孔径
    private InputLabel rotation;
    //扩散孔径
    private InputLabel wholeAngle;
    //水平偏移角度
    private InputLabel hRotation;
    //垂直偏移角度
    private InputLabel vRotation;

    //强度控制
    private InputLabel intension;

    //角度微调
    private InputLabel angle;

    //删除
    private OnClickButton1 delate;

    /// <summary>
    /// copyL and copyR always copy left and right in this class; label and label2 are looked up but
    /// never rewritten here.
    /// </summary>
    private OnClickButton1 copyL;

    private OnClickButton1 copyR;

    private OnClickButton1 copyD;

    private OnClickButton1 copyU;

    private UILabel label;

    private UILabel label2;

    //是否更新信息
    private bool canUpdateInfo;



    //初始化加载的皮肤
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_LightBeam1;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_LightBeam1");
    }

    /// <summary>
    /// 初始化时调用
    /// PanelMgr中OnPanelTransparent方法调用此方法
    /// </summary>
    /// <param name="sceneArgs"></param>
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    //初始化数据,绑定控件
    void InitData()
    {
        FindObj();
        Bind();
    }


    void Bind()
    {
        // The flag is cleared before filling and any older pending timer is cancelled, so only
        // this bind's SetUpdateLightBeam1 call, 0.5 s later, lets Change reach the group.
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        // Invoke finds the method by its string name, so renaming SetUpdateLightBeam1 without
        // updating this string would leave updates switched off.
        Invoke("SetUpdateLightBeam1", 0.5f);
        sv.ResetPosition();
    }

    //每次把scrollView挪出去后再挪进来 要重新获取一下UI资源
    //找到控件对象
    void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        gr = sv.transform.Find("Grid");
        num = gr.transform.Find("Num").GetComponent<InputLabel>();
        // Every input, the color picker included, calls the same Change.
        num.OnValueChangeEvent.AddListener(Change);
        length = gr.transform.Find("Length").GetComponent<InputLabel>();
        length.OnValueChangeEvent.AddListener(Change);
        posX = gr.Find("PosX").GetComponent<InputLabel>();
        posX.OnValueChangeEvent.AddListener(Change);
        posZ = gr.transform.Find("PosZ").GetComponent<InputLabel>();
        posZ.OnValueChangeEvent.AddListener(Change);
        posY = gr.transform.Find("PosY").GetComponent<InputLabel>();
        posY.OnValueChangeEvent.AddListener(Change);

        rotation = gr.transform.Find("Rotation").GetComponent<InputLabel>();
        rotation.OnValueChangeEvent.AddListener(Change);

        wholeAngle = gr.transform.Find("WholeAngle").GetComponent<InputLabel>();
        wholeAngle.OnValueChangeEvent.AddListener(Change);
        hRotation = gr.transform.Find("HRotation").GetComponent<InputLabel>();
        hRotation.OnValueChangeEvent.AddListener(Change);
        vRotation = gr.transform.Find("VRotation").GetComponent<InputLabel>();
        vRotation.OnValueChangeEvent.AddListener(Change);

        intension = gr.transform.Find("Intension").GetComponent<InputLabel>();
        intension.OnValueChangeEvent.AddListener(Change);

        angle = gr.transform.Find("Angle").GetComponent<InputLabel>();
        angle.OnValueChangeEvent.AddListener(Change);

        // The color picker sits directly under the scroll view, not inside the grid.
        colorType = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();
        colorType.OnValueChangeEvent.AddListener(Change);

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

    //更新信息
    void UpdateInfo()
    {
        // _panelArgs[0] must be a LightBeam1ELE whose group is a LightBeam1ELEGroup; otherwise as
        // yields null and later member access throws.
        target = _panelArgs[0] as LightBeam1ELE;
        lightBeamGroup = target.group as LightBeam1ELEGroup;

        nameLabel.text = target.Data.Name;
        // Count is stored into the float input here and truncated back to int in Change.
        num.value = target.Data.Count;
        num.valueLabel.text = target.Data.Count.ToString();
        length.value = target.Data.beamLightWidth;
        length.valueLabel.text = target.Data.beamLightWidth.ToString();
        posX.value = target.Data.Position.x;
        posX.valueLabel.text = target.Data.Position.x.ToString();
        posY.value = target.Data.Position.y;
        posY.valueLabel.text = target.Data.Position.y.ToString();
        posZ.value = target.Data.Position.z;
        posZ.valueLabel.text = target.Data.Position.z.ToString();
        rotation.value = (target.Data.rotation);
        rotation.valueLabel.text = target.Data.rotation.ToString();
        wholeAngle.value = (target.Data.wholeAngle);
        wholeAngle.valueLabel.text = target.Data.wholeAngle.ToString();
        hRotation.value = (target.Data.hRotation);
        hRotation.valueLabel.text = target.Data.hRotation.ToString();
        vRotation.value = (target.Data.vRotation);
        vRotation.valueLabel.text = target.Data.vRotation.ToString();
        intension.value = target.Data.intension;
        intension.valueLabel.text = target.Data.intension.ToString();
        angle.value = (target.Data.angle);
        angle.valueLabel.text = target.Data.angle.ToString();
        // isWorking is cleared before the stored color is shown, so Change sends Data.Color until
        // the picker reports isWorking again.
        colorType.isWorking = false;
        colorType.SetColor(target.Data.Color);
    }



    void SetUpdateLightBeam1()
    {
        canUpdateInfo = true;
    }

    //删除光束灯
    public void DeleteBeamLight()
    {
        // Locked lights only get a tip, and the panel stays open; otherwise one Delete call on the
        // group handles the light wherever it sits.
        if (target.Data.cantremove)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该Beam灯");
            return;
        }
        lightBeamGroup.Delete(target);
        Close();
    }


    //在下面复制光束灯
    public void CopyDownBeamLight()
    {
        lightBeamGroup.CopyDown(target);
        Close();
    }

    //在上面复制光束灯
    public void CopyUpBeamLight()
    {
        lightBeamGroup.CopyUp(target);
        Close();
    }

    //在左边复制
    public void CopyLeftBeamLight()
    {
        lightBeamGroup.CopyLeft(target);
        Close();
    }

    //在右边复制
    public void CopyRightBeamLight()
    {
        lightBeamGroup.CopyRight(target);
        Close();
    }

    //当任意一个数据有变化时调用此方法
    void Change()
    {
        if (!canUpdateInfo)
        {
            return;
        }
        // Uses the picker's color only while it reports isWorking; otherwise the stored color is
        // sent unchanged.
        Color color = colorType.isWorking ? colorType.value : target.Data.Color;
        // Argument order differs from the other beam-light panel: rotation, angle and wholeAngle
        // come before hRotation and vRotation, matching LightBeam1ELEGroup.Change by position, and
        // a swap of two floats would still compile. A num.value of 2.9 is sent as 2.
        lightBeamGroup.Change(target, (int)num.value, length.value, posX.value, posY.value, posZ.value, rotation.value, angle.value,wholeAngle.value, hRotation.value, vRotation.value, intension.value, color);
    }

}
