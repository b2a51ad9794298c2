using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 面板管理器: one instance per panel under "UI Root/Panel"; showing a shown panel shows it again with the
/// new arguments.
/// </summary>
public class PanelMgr
{
    /// <summary>
    /// 面板动画风格
    /// </summary>
    public enum PanelShowStyle
    {
        Nomal,
        LeftToSlide,
        RightToSlide,
        UpToSlide,
        DownToSlide,
        CenterScaleBigNomal
    }

    /// <summary>
    /// 遮罩风格: Alpha fades the panel in and out.
    /// </summary>
    public enum PanelMaskSytle
    {
        Alpha
    }

    static PanelMgr instance;
    readonly Dictionary<PanelName, PanelBase> panels = new Dictionary<PanelName, PanelBase>();
    Transform root;

    public static PanelMgr GetInstance
    {
        get { return instance ?? (instance = new PanelMgr()); }
    }

    public void ShowPanel(PanelName panelName, params object[] panelArgs)
    {
        if (panelName == PanelName.None)
        {
            return;
        }
        PanelBase panel;
        if (!panels.TryGetValue(panelName, out panel) || panel == null)
        {
            if (root == null)
            {
                root = GameObject.Find("UI Root/Panel").transform;
            }
            GameObject go = new GameObject(panelName.ToString());
            go.transform.SetParent(root, false);
            go.AddComponent<UIPanel>();
            panel = (PanelBase)go.AddComponent(Type.GetType(panelName.ToString()));
            panels[panelName] = panel;
        }
        panel.Show(panelArgs);
    }

    public void HidePanel(PanelName panelName)
    {
        PanelBase panel;
        if (panels.TryGetValue(panelName, out panel) && (panel == null || !panel.Hide()))
        {
            panels.Remove(panelName);
        }
    }
}
