/*
 * Edits one LightFaceELE given as the first panel argument, with only a count, a width, an X
 * position and a colour. FindObj wires those fields to Change, and Bind fills them from the
 * element's Data and arms a half-second timer. From then on each change sends all four values to
 * the element's LightFaceELEGroup.
 */
using UnityEngine;

public class Panel_LightFace : PanelBase
{
	#region ************************* 组件与变量

	private TweenPosition container_bgTween; //屏幕下方菜单框 动画组件 要放到入动画停止的位置

	//从外界接收到的数据
	LightFaceELE target;
	LightFaceELEGroup lightFaceGroup;

	private UILabel nameLabel; //名字

	UIScrollView sv;//滚动区域
	Transform gr;//滚动区域中的组件

	//查找滚动区域
	ColorPicker colorType;
	InputLabel num;
	InputLabel length;
	InputLabel posX;

	/// <summary>
	/// False from Bind until SetUpdateLightFace runs half a second later; Change does nothing in
	/// that time.
	/// </summary>
	bool canUpdateInfo;//时候可以更新面板
	#endregion

	#region ************************* 初始化

	//UI脚本初始化前必须构建面板，类型 隐藏方式：使用NGUI的方式隐藏
	protected override void OnInitFront()
	{
		base.OnInitFront();
		_type = PanelName.Panel_LightFace;
		_openDuration = 0.2f;//创建UI之后播放动画时间
		_showStyle = PanelMgr.PanelShowStyle.DownToSlide;
		_maskStyle = PanelMgr.PanelMaskSytle.Alpha;
		_cache = false;//在关闭UI时，是否销毁UI
	}

	//前置加载UI皮肤资源
	protected override void OnInitSkinFront()
	{
		base.OnInitSkinFront();
		SetMainSkinPath("Panel/Panel_LightFace");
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
		// Cleared first so events raised while UpdateInfo fills the fields are ignored by Change.
		canUpdateInfo = false;//默认不可更新
		UpdateInfo();


		CancelInvoke();
		// Invoke finds the method by name, so renaming SetUpdateLightFace would keep edits
		// disabled.
		Invoke("SetUpdateLightFace", 0.5f);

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

		colorType = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();
		colorType.OnValueChangeEvent.AddListener(Change);
	}

	//更新信息
	private void UpdateInfo()
	{
		// _panelArgs[0] must be a LightFaceELE; otherwise 'as' yields null and the next line
		// throws.
		target = _panelArgs[0] as LightFaceELE;
		lightFaceGroup = target.group as LightFaceELEGroup;
		nameLabel.text = target.Data.Name;
		num.value = target.Data.Count;
		num.valueLabel.text = target.Data.Count.ToString ();
		// The Length field shows and edits the element's ledWidth.
		length.value = target.Data.ledWidth;
		length.valueLabel.text = target.Data.ledWidth.ToString();
		posX.value = target.Data.Position.x;
		posX.valueLabel.text = target.Data.Position.x.ToString();
		// With isWorking false, Change keeps sending Data.Color until the picker reports working.
		colorType.isWorking = false;
		colorType.SetColor (target.Data.Color);
	}
	
	//设置能否更新
	private void SetUpdateLightFace()
	{
		canUpdateInfo = true;
	}

	//发生改变
	private void Change()
	{
		if (!canUpdateInfo)
		{
			return;
		}
		
		Color c = colorType.isWorking ? colorType.value : target.Data.Color;
		// Count is truncated to int, so 2.9 becomes 2.
		lightFaceGroup.Change (target, (int)num.value, length.value, posX.value, c);
	}
	#endregion
}
