/*
 * Edits one LightBeam3ELE given as the first panel argument. FindObj finds the numeric fields, the
 * colour picker and the delete and copy buttons and hooks each one up, and Bind loads the
 * element's Data into them. Bind also blocks edits until SetUpdateLightBeam3 runs half a second
 * later. After that any field change pushes all values through the element's LightBeam3ELEGroup,
 * which also carries out the delete and copy requests, each of which closes the panel.
 */
using UnityEngine;

public class Panel_LightBeam3 : PanelBase
{
	#region ************************* 组件与变量

	private TweenPosition container_bgTween; //屏幕下方菜单框 动画组件 要放到入动画停止的位置

	//从外界接收到的数据
	LightBeam3ELE target;
	/// <summary>
	/// Found through target.group in UpdateInfo; edits, deletes and copies are all applied through
	/// it.
	/// </summary>
	LightBeam3ELEGroup lightBeamGroup;

	private UILabel nameLabel; //名字

	UIScrollView sv;//滚动区域
	Transform gr;//滚动区域中的组件

	//查找滚动区域
	ColorPicker colorType;
	InputLabel num;
	InputLabel length;
	InputLabel posX;
	InputLabel posZ;
	InputLabel posY;
	InputLabel rotation;
	InputLabel wholeAngle;
	InputLabel hRotation;
	InputLabel vRotation;
	InputLabel eulerAnglesXLable;
	InputLabel angleZ;
	InputLabel intension;
	InputLabel angle;

	//删除按钮
	OnClickButton1 delate;
	/// <summary>
	/// Their click handlers are swapped in UpdateInfo between left/right and front/behind copies,
	/// depending on where the element sits.
	/// </summary>
	OnClickButton1 copyL;
	OnClickButton1 copyR;
	OnClickButton1 copyD;
	OnClickButton1 copyU;


    /// <summary>
    /// Captions of copyL and copyR, changed whenever their handlers are swapped.
    /// </summary>
    UILabel label;
    UILabel label2;

	/// <summary>
	/// False from Bind until SetUpdateLightBeam3 runs, so Change returns at once during loading and
	/// the first half-second.
	/// </summary>
	bool canUpdateInfo;//时候可以更新面板
	#endregion

	#region ************************* 初始化

	//UI脚本初始化前必须构建面板，类型 隐藏方式：使用NGUI的方式隐藏
	protected override void OnInitFront()
	{
		base.OnInitFront();
		_type = PanelName.Panel_LightBeam3;
		_openDuration = 0.2f;//创建UI之后播放动画时间
		_showStyle = PanelMgr.PanelShowStyle.DownToSlide;
		_maskStyle = PanelMgr.PanelMaskSytle.Alpha;
		_cache = false;//在关闭UI时，是否销毁UI
	}

	//前置加载UI皮肤资源
	protected override void OnInitSkinFront()
	{
		base.OnInitSkinFront();
		SetMainSkinPath("Panel/Panel_LightBeam3");
	}

	//脚本初始化
	public override void OnInit(params object[] sceneArgs)
	{
		base.OnInit(sceneArgs);

		InitData();

	}
	//初始化数据
	private void InitData()
	{
		FindObj();
		Bind();
	}

	//绑定
	private void Bind()
	{
		// Reset before loading so that events fired while UpdateInfo sets the fields have no
		// effect.
		canUpdateInfo = false;//默认不可更新
		UpdateInfo();


		// Clears earlier pending invokes on this component; the target method is named by string,
		// so renaming SetUpdateLightBeam3 would keep edits disabled.
		CancelInvoke();
		Invoke("SetUpdateLightBeam3", 0.5f);

		sv.ResetPosition();

	}





	//查找物体
	private void FindObj()
	{
		container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();

		nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();

		sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
		gr = sv.transform.Find("Grid");
		num = gr.transform.Find("Num").GetComponent<InputLabel>();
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
		eulerAnglesXLable = gr.transform.Find("EulerAnglesXLabel").GetComponent<InputLabel>();
		eulerAnglesXLable.OnValueChangeEvent.AddListener(Change);
		angleZ = gr.transform.Find("angleZ").GetComponent<InputLabel>();
		angleZ.OnValueChangeEvent.AddListener(Change);
		intension = gr.transform.Find("Intension").GetComponent<InputLabel>();
		intension.OnValueChangeEvent.AddListener(Change);
		angle = gr.transform.Find("Angle").GetComponent<InputLabel>();
		angle.OnValueChangeEvent.AddListener(Change);
		colorType = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();
		colorType.OnValueChangeEvent.AddListener(Change);

		// Delete and the four copy buttons all live under the Count node; the left and right
		// handlers set here are defaults that UpdateInfo may replace.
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
	private void UpdateInfo()
	{
		// _panelArgs[0] must be a LightBeam3ELE; otherwise 'as' returns null and reading
		// target.group throws.
		target = _panelArgs[0] as LightBeam3ELE;
		lightBeamGroup = target.group as LightBeam3ELEGroup;
		nameLabel.text = target.Data.Name;
		// Value and label text are set as a pair for every field so the display agrees with the
		// data.
		num.value = target.Data.Count;
		num.valueLabel.text = target.Data.Count.ToString ();
		length.value = target.Data.beamLightWidth;
        length.valueLabel.text = target.Data.beamLightWidth.ToString();
		posX.value = target.Data.Position.x;
		posX.valueLabel.text = target.Data.Position.x.ToString();
		posY.value = target.Data.Position.y;
		posY.valueLabel.text = target.Data.Position.y.ToString();
        posZ.value = target.Data.Position.z;
		posZ.valueLabel.text = target.Data.Position.z.ToString();
		rotation.value = target.Data.rotation;
        rotation.valueLabel.text = target.Data.rotation.ToString();
		wholeAngle.value = target.Data.wholeAngle;
        wholeAngle.valueLabel.text = target.Data.wholeAngle.ToString();
		hRotation.value = target.Data.hRotation;
        hRotation.valueLabel.text = target.Data.hRotation.ToString();
		vRotation.value = target.Data.vRotation;
        vRotation.valueLabel.text = target.Data.vRotation.ToString();
		eulerAnglesXLable.value = target.Data.EulerAngles.x;
		eulerAnglesXLable.valueLabel.text = target.Data.EulerAngles.x.ToString();
		angleZ.value = target.Data.angleZ;
        angleZ.valueLabel.text = target.Data.angleZ.ToString();
		intension.value = target.Data.intension;
		intension.valueLabel.text = target.Data.intension.ToString();
		angle.value = target.Data.angle;
		angle.valueLabel.text = target.Data.angle.ToString();
		// While isWorking is false, Change ignores the picker and reuses Data.Color.
		colorType.isWorking = false;
		colorType.SetColor (target.Data.Color);

		// Layout follows the grandparent's name: "Middle" hides h and v rotation and X position
		// and turns the side buttons into front and behind copies; "Left" or "Right" shows those
		// fields and restores left and right copies; other names change nothing.
		if (target.transform.parent.parent.name == "Middle") {
			hRotation.gameObject.SetActive(false);
			vRotation.gameObject.SetActive(false);
			posX.gameObject.SetActive(false);
			
			// RemoveAllListeners runs before AddListener so the button triggers only the newly
			// chosen copy.
			copyL.OnClickEvent.RemoveAllListeners();
			copyL.OnClickEvent.AddListener(CopyFrontBeamLight);
            label.text = "向前复制";
            
            
			copyR.OnClickEvent.RemoveAllListeners();
			copyR.OnClickEvent.AddListener(CopyBehind);
            label2.text = "向后复制";
		}
		else if (target.transform.parent.parent.name == "Left" || target.transform.parent.parent.name == "Right" )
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

	//设置能否更新
	private void SetUpdateLightBeam3()
	{
		canUpdateInfo = true;
	}
	//删除光带
	public void DeleteBeamLight()
	{
		// Elements flagged cantremove get a tip instead of being deleted, and the panel is not
		// closed.
		if (target.Data.cantremove)
		{
			LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该Beam灯");
			return;
		}

		// Middle or side deletion is chosen by the first letter of the parent's name: "M" means
		// DeleteMiddle, anything else DeleteSide.
		if (target.transform.parent.name.Substring(0, 1) == "M")
		{
			lightBeamGroup.DeleteMiddle(target);
		}
		else
		{
			lightBeamGroup.DeleteSide(target);
		}

		Close ();
	}

	/// <summary>
	/// Copy actions pass target to the matching group method and close the panel right after.
	/// </summary>
	public void CopyDownBeamLight()
	{
		
		lightBeamGroup.CopyDown(target);
		Close ();
	}

	public void CopyUpBeamLight()
	{
		
		lightBeamGroup.CopyUp (target);
		Close ();
	}

	public void CopyLeftBeamLight()
	{
		
		lightBeamGroup.CopyLeft (target);
		Close ();
	}

	public void CopyRightBeamLight()
	{
		
		lightBeamGroup.CopyRight (target);
		Close ();
	}

	public void CopyFrontBeamLight()
	{
		
		lightBeamGroup.CopyFront (target);
		Close ();
	}

	public void CopyBehind()
	{
		
		lightBeamGroup.CopyBehind (target);
		Close ();
	}
	//发生改变
	private void Change()
	{
		if (!canUpdateInfo)
		{
			return;
		}

		// Until the picker reports isWorking, the element's existing colour is sent unchanged.
		Color c = colorType.isWorking ? colorType.value : target.Data.Color;
		// All values go in one call, hidden fields included; num is cast to int, so 2.9 becomes 2,
		// and the arguments must stay in the order the group's Change expects.
		lightBeamGroup.Change (target, (int)num.value, length.value, posX.value, posY.value, posZ.value, 
		                       hRotation.value, vRotation.value, rotation.value, eulerAnglesXLable.value, angle.value, wholeAngle.value, angleZ.value, intension.value, c);
	}
	#endregion
}
