/*
 * Edits one LightFace1ELE, which arrives as the first panel argument. FindObj wires the count,
 * length, Z-position and color inputs to Change. UpdateInfo copies the element's data into those
 * inputs. Change then sends the whole set back through the element's LightFace1ELEGroup. Edits are
 * ignored for half a second after binding, because canUpdateInfo only turns true when the delayed
 * SetUpdateLightFace1 call runs.
 */
using UnityEngine;

public class Panel_LightFace1 : PanelBase
{
    private TweenPosition container_bgTween;

    private LightFace1ELE target;
    private LightFace1ELEGroup lightFaceGroup;

    private UILabel nameLabel;

    private UIScrollView sv;
    private Transform gr;

    private ColorPicker colorType;
    private InputLabel num;
    private InputLabel length;
    private InputLabel posZ;


    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_LightFace1;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_LightFace1");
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
    /// Bind sets this to false and Unity's Invoke sets it back to true half a second later. While
    /// it is false, Change drops every value event, including any raised while UpdateInfo fills the
    /// inputs, so nothing is written back to the group.
    /// </summary>
    private bool canUpdateInfo;

    private void Bind()
    {
        canUpdateInfo = false;

        UpdateInfo();

        // Cancels a pending flip left by an earlier Bind, so the half-second window starts again
        // from this call.
        CancelInvoke();
        Invoke("SetUpdateLightFace1", 0.5f);

        sv.ResetPosition();

    }

    /// <summary>
    /// 初始化所有列表
    /// </summary>
    void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();

        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();

        gr = sv.transform.Find("Grid");

        num = gr.transform.Find("Num").GetComponent<InputLabel>();
        num.OnValueChangeEvent.AddListener(Change);

        length = gr.transform.Find("Length").GetComponent<InputLabel>();
        length.OnValueChangeEvent.AddListener(Change);

        posZ = gr.Find("PosZ").GetComponent<InputLabel>();
        posZ.OnValueChangeEvent.AddListener(Change);

        colorType = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();

        colorType.OnValueChangeEvent.AddListener(Change);

    }

    private void UpdateInfo()
    {
        // The first argument must be a LightFace1ELE whose group is a LightFace1ELEGroup.
        // Otherwise 'as' yields null and the next member access throws.
        target = _panelArgs[0] as LightFace1ELE;
        lightFaceGroup = target.group as LightFace1ELEGroup;

        nameLabel.text = target.Data.Name;

        num.value = target.Data.Count;
        num.valueLabel.text = target.Data.Count.ToString();

        length.value = target.Data.ledWidth;
        length.valueLabel.text = target.Data.ledWidth.ToString();

        posZ.value = target.Data.Position.z;
        posZ.valueLabel.text = target.Data.Position.z.ToString();

        // Clearing isWorking before SetColor makes Change pass back the stored color rather than
        // the picker's value, until something sets the flag again.
        colorType.isWorking = false;
        colorType.SetColor(target.Data.Color);
    }

    private void SetUpdateLightFace1()
    {
        canUpdateInfo = true;
    }

    void Change()
    {
        if (!canUpdateInfo)
            return;

        Color color = colorType.isWorking ? colorType.value : target.Data.Color;

        // The float from num is truncated toward zero, so 3.7 becomes a count of 3. All four
        // values are sent together, so editing one input resends the other three unchanged.
        lightFaceGroup.Change(target, (int)num.value, length.value, posZ.value, color);
    }

}
