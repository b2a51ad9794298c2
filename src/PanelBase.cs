using UnityEngine;

/// <summary>
/// 面板基类: a panel under "UI Root/Panel", shown and hidden by PanelMgr with the style it sets in
/// OnInitFront. It hears the device plugins' replies when it registers with them.
/// </summary>
public abstract class PanelBase : UIBase, AndroidPluginMain.IAndroidMessageReceiver, IOSPluginMain.IOSMessageReciever
{
    protected PanelName _type = PanelName.None;
    /// <summary>
    /// 动画时间（0表示无动画）
    /// </summary>
    protected float _openDuration;
    protected PanelMgr.PanelShowStyle _showStyle = PanelMgr.PanelShowStyle.Nomal;
    protected PanelMgr.PanelMaskSytle _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
    /// <summary>
    /// 关闭时是否缓存（否则销毁）
    /// </summary>
    protected bool _cache;
    /// <summary>
    /// ShowPanel的参数
    /// </summary>
    protected object[] _panelArgs;

    public virtual void OnInit(params object[] sceneArgs)
    {
        _panelArgs = sceneArgs;
    }

    /// <summary>
    /// Shows the panel with these arguments, playing its style over _openDuration.
    /// </summary>
    public void Show(object[] args)
    {
        CancelInvoke("Deactivate");
        gameObject.SetActive(true);
        if (skin == null)
        {
            CreateSkin();
        }
        OnInit(args);
        OnShowing();
        Play(true);
    }

    /// <summary>
    /// Hides the panel, playing its style backwards; then it is kept for reuse (_cache, the result) or destroyed.
    /// </summary>
    public bool Hide()
    {
        if (!gameObject.activeSelf)
        {
            return _cache;
        }
        OnHiding();
        Play(false);
        if (_cache)
        {
            Invoke("Deactivate", _openDuration);
        }
        else
        {
            Destroy(gameObject, _openDuration);
        }
        return _cache;
    }

    void Deactivate()
    {
        gameObject.SetActive(false);
    }

    void Play(bool forward)
    {
        Vector3 from = Vector3.zero;
        switch (_showStyle)
        {
            case PanelMgr.PanelShowStyle.LeftToSlide: from = new Vector3(-Screen.width, 0, 0); break;
            case PanelMgr.PanelShowStyle.RightToSlide: from = new Vector3(Screen.width, 0, 0); break;
            case PanelMgr.PanelShowStyle.UpToSlide: from = new Vector3(0, Screen.height, 0); break;
            case PanelMgr.PanelShowStyle.DownToSlide: from = new Vector3(0, -Screen.height, 0); break;
        }
        if (_showStyle == PanelMgr.PanelShowStyle.CenterScaleBigNomal)
        {
            TweenScale scale = Tween<TweenScale>();
            scale.from = Vector3.one * 0.1f;
            scale.to = Vector3.one;
            Run(scale, forward);
        }
        else if (_showStyle != PanelMgr.PanelShowStyle.Nomal)
        {
            TweenPosition position = Tween<TweenPosition>();
            position.from = from;
            position.to = Vector3.zero;
            Run(position, forward);
        }
        if (_maskStyle == PanelMgr.PanelMaskSytle.Alpha)
        {
            TweenAlpha alpha = Tween<TweenAlpha>();
            alpha.from = 0f;
            alpha.to = 1f;
            Run(alpha, forward);
        }
    }

    T Tween<T>() where T : UITweener
    {
        T tween = GetComponent<T>();
        return tween != null ? tween : gameObject.AddComponent<T>();
    }

    void Run(UITweener tween, bool forward)
    {
        tween.duration = _openDuration;
        if (forward)
        {
            tween.PlayForward();
        }
        else
        {
            tween.PlayReverse();
        }
    }

    protected void Close()
    {
        PanelMgr.GetInstance.HidePanel(_type);
    }

    public virtual void OnReceiveAndroidMessage(string tag, string content)
    {
    }

    public virtual void OnIOSMessageRecieved(IOSPluginMain.PluginMessageType msgType, string content)
    {
    }

    /// <summary>
    /// 设置选中的图片 (the image the device's picker returned)
    /// </summary>
    public virtual void SetTextureToObject(string path)
    {
    }
}
