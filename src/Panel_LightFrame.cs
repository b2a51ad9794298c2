/*
 * Edits one LightFrameELE from the first panel argument through a TransformInput (position,
 * rotation, scale) and a color picker, and writes each change through the element's
 * LightFrameELEGroup. A frame whose grandparent object is named "Front" shows the group-wide Z
 * position and length instead of its own values. Change passes that flag on to the group's Change.
 * As in the other light panels, Change is muted for half a second after Bind.
 */
using UnityEngine;

public class Panel_LightFrame : PanelBase
{
    private LightFrameELE target;
    private LightFrameELEGroup lightFrameGroup;

    private UILabel nameLabel;
    private TweenPosition container_bgTween;

    private UIScrollView sv;
    private TransformInput ti;
    private ColorPicker cp;


    private bool isMiddleFront;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        // Logs the panel name on every initialization of this panel.
        Debug.Log("PanelName " + PanelName.Panel_LightFrame);
        _type = PanelName.Panel_LightFrame;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_LightFrame");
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
    /// Stays false until the delayed SetUpdateLightFrame runs, half a second after Bind. Until then
    /// Change ignores every event from the transform input and the color picker.
    /// </summary>
    private bool canUpdateInfo;
    private void Bind()
    {
        canUpdateInfo = false;

        UpdateInfo();

        // Drops any pending flip from an earlier Bind so that only one delayed enable is
        // outstanding.
        CancelInvoke();
        Invoke("SetUpdateLightFrame", 0.5f);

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

        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);

        cp = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();

        cp.OnValueChangeEvent.AddListener(Change);
    }

    private void UpdateInfo()
    {
        target = _panelArgs[0] as LightFrameELE;
        lightFrameGroup = target.group as LightFrameELEGroup;
        // Requires the element to have a parent that itself has a parent. The test is an exact,
        // case-sensitive match on the grandparent's name.
        isMiddleFront = target.transform.parent.parent.name == "Front";

        nameLabel.text = target.Data.Name;

        // For a front frame, Z comes from the group's frontPosZ and scale X from the group's
        // frontLength. X, Y, rotation and the other scale axes come from the element. For example,
        // with frontPosZ 2 and frontLength 5, an element at (1, 3, 0) with scale (1, 1, 1) shows
        // position (1, 3, 2) and scale (5, 1, 1).
        if (isMiddleFront)
        {
            ti.Set(
        new Vector3(target.Data.Position.x, target.Data.Position.y, lightFrameGroup.Data.frontPosZ),
        target.Data.EulerAngles,
        new Vector3(
            lightFrameGroup.Data.frontLength, target.Data.Scale.y, target.Data.Scale.z));
        }
        else
        {
            ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
        }


        // Until isWorking is set again, Change keeps sending the element's own stored color.
        cp.isWorking = false;
        cp.SetColor(target.Data.Color);
    }

    private void SetUpdateLightFrame()
    {
        canUpdateInfo = true;
    }
    void Change()
    {
        if (!canUpdateInfo)
            return;

        Color color = cp.isWorking ? cp.value : target.Data.Color;

        // Position, rotation and scale are read from the TransformInput on every event, so the
        // group always receives all three.
        lightFrameGroup.Change(target, ti.posV, ti.rotV, ti.scaV, color, isMiddleFront);
    }

}
