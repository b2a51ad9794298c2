/*
 * Opens the control panel bound to a tapped element, and closes it on pinch, drag start or
 * cancel-select input. A tap also raises UIEvent.OnSelectedEvent, which ElementManager uses to
 * track the single selected element. Handlers are added in Awake through Init and removed in
 * OnDestroy, so calling Init again would register them twice.
 */
using Frameworks.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

///<summary>
///UI管理器
///</summary>
public class UIManager : MonoBehaviour
{
    public static UIManager current;
    public static PanelName currentPanelName;
    private static bool isFirst = true;


    private void Awake()
    {
        current = this;
        Init();
    }

    public void Init()
    {
        CameraCtr.OnSimpleTapEvent += OnSimpleTap;
        CameraCtr.OnPinchEvent += CloseControlPanel;
        CameraCtr.OnDragStartEvent += CloseControlPanel;
        InputEvent.OnCancelSelect += CloseControlPanel;
    }

    private void OnDestroy()
    {
        CameraCtr.OnSimpleTapEvent -= OnSimpleTap;
        CameraCtr.OnPinchEvent -= CloseControlPanel;
        CameraCtr.OnDragStartEvent -= CloseControlPanel;
        InputEvent.OnCancelSelect -= CloseControlPanel;
    }

    private void OnSimpleTap(ElementBase element)
    {
        // The panel comes from the element's data, so element.Data must be set. The panel opens
        // before the selection listeners run.
        OpenControlPanel(element.Data.Panel, element);
        if (UIEvent.OnSelectedEvent != null)
        {
            UIEvent.OnSelectedEvent(element);
        }
    }

    private void CloseControlPanel()
    {
        PanelMgr.GetInstance.HidePanel(currentPanelName);
    }

    private void OpenControlPanel(PanelName panelName, ElementBase bindTarget = null)
    {
        // The previous panel is always hidden first. A new one is shown only when the name is not
        // None and there is a target, but the name is recorded either way and is hidden on the
        // next close.
        CloseControlPanel();
        if (panelName != PanelName.None && bindTarget != null)
        {
            PanelMgr.GetInstance.ShowPanel(panelName, bindTarget);
        }
        currentPanelName = panelName;
    }
}
