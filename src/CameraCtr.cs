/*
 * Handles camera input for the scene and re-raises touch gestures as static events for other code.
 * Each frame, LateUpdate turns the mouse wheel into zoom through the wall-clip component's
 * closestDistance and the camera's field of view, and checks the Space and T keys for preset
 * perspective and top-down views. EasyTouch gestures subscribed in Start go to the handlers below:
 * drags and swipes orbit the rig, pinches zoom, and taps on an ElementBase raise OnSimpleTapEvent.
 * Each gesture handler returns early while the pointer is over UI, so the scene ignores input
 * aimed at the interface.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Cameras;

/// <summary>
/// 相机控制脚本
/// </summary>
public class CameraCtr : MonoBehaviour
{
    /// <summary>
    /// 唯一实例
    /// </summary>
    public static CameraCtr current;
    /// <summary>
    /// 主摄像机
    /// </summary>
    private Camera mainCamera;
    /// <summary>
    /// UI摄像机
    /// </summary>
    private Camera uiCamera;
    /// <summary>
    /// 单击事件
    /// </summary>
    public static Action<ElementBase> OnSimpleTapEvent;
    /// <summary>
    /// 双指缩放事件
    /// </summary>
    public static Action OnPinchEvent;
    /// <summary>
    /// 拖拽相机事件
    /// </summary>
    public static Action OnDragEvent;
    /// <summary>
    /// 拖拽场景事件
    /// </summary>
    public static Action OnDragStartEvent;
    /// <summary>
    /// 相机防穿墙组件
    /// </summary>
    ProtectCameraFromWallClip m_ProtectCamera;
    /// <summary>
    /// 自由视图摄影机扩展
    /// </summary>
    FreeLookCamEx freeLookCamEx;
    /// <summary>
    /// 最近距离
    /// </summary>
    const float minDistance = -5;
    /// <summary>
    /// 最远距离
    /// </summary>
    const float maxDistance = 100;

    /// <summary>
    /// Sets the shared instance first, so other scripts can reach this component through current;
    /// the UI camera lookup throws if no "UI Root/Camera" object exists when this runs.
    /// </summary>
    void Awake()
    {
        current = this;
        mainCamera = GetComponentInChildren<Camera>();
        uiCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
    }

    void Start()
    {
        m_ProtectCamera = GetComponent<ProtectCameraFromWallClip>();
        // Both components must be on this same GameObject, because the zoom and orbit code
        // dereferences them without null checks.
        freeLookCamEx = GetComponent<FreeLookCamEx>();
        //EasyTouch的事件相关方法----------------------------------------------
        HedgehogTeam.EasyTouch.EasyTouch.On_SimpleTap += OnSimpleTap;
        HedgehogTeam.EasyTouch.EasyTouch.On_Pinch += OnPinch;
        HedgehogTeam.EasyTouch.EasyTouch.On_Swipe += OnSwipe;
        HedgehogTeam.EasyTouch.EasyTouch.On_Drag += OnDrag;
        HedgehogTeam.EasyTouch.EasyTouch.On_DragStart += OnDragStart;
    }

    void OnDestroy()
    {
        HedgehogTeam.EasyTouch.EasyTouch.On_SimpleTap -= OnSimpleTap;
        HedgehogTeam.EasyTouch.EasyTouch.On_Pinch -= OnPinch;
        HedgehogTeam.EasyTouch.EasyTouch.On_Swipe -= OnSwipe;
        HedgehogTeam.EasyTouch.EasyTouch.On_Drag -= OnDrag;
        HedgehogTeam.EasyTouch.EasyTouch.On_DragStart -= OnDragStart;
    }

    void LateUpdate()
    {
        // 获取鼠标滚轮值
        float h = Input.GetAxis("Mouse ScrollWheel");

        // 当值不为0时
        if (h != 0)
        {
            // 更改最短距离属性值
            m_ProtectCamera.closestDistance -= h * 30;
            // Example: the wheel reports 0.1, so closestDistance drops by 3 (18 to 15) and the
            // field of view becomes 15/4+45 = 48.75; the clamp keeps it between 43.75 and 70.
            m_ProtectCamera.closestDistance = Mathf.Clamp(m_ProtectCamera.closestDistance, minDistance, maxDistance);
            mainCamera.fieldOfView = m_ProtectCamera.closestDistance / 4 + 45;
        }
        //设置摄像机为透视模式
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Perspective preset: zero the rig and Pivot rotations, lift Pivot 2 units, and use
            // distance 18 with a field of view of 49.5, the same value the wheel formula gives for
            // 18.
            transform.localEulerAngles = Vector3.zero;
            Transform pivot = transform.Find("Pivot");
            pivot.localEulerAngles = Vector3.zero;
            pivot.localPosition = new Vector3(0, 2, 0);
            m_ProtectCamera.closestDistance = 18;
            mainCamera.fieldOfView = 49.5f;
            mainCamera.orthographic = false;
        }
        //设置摄像机为正射模式
        if (Input.GetKeyDown(KeyCode.T))
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
            Transform pivot = transform.Find("Pivot");
            // Top-down preset: pitching Pivot 90 degrees on x points the camera straight down, and
            // orthographicSize 18 then sets how much of the scene is visible.
            pivot.localEulerAngles = new Vector3(90, 0, 0);
            pivot.localPosition = new Vector3(0, 5, -8);
            m_ProtectCamera.closestDistance = 18;
            mainCamera.fieldOfView = 49.5f;
            mainCamera.orthographic = true;
            mainCamera.orthographicSize = 18;
        }
    }

    /// <summary>
    /// 单击屏幕事件
    /// </summary>
    /// <param name="gesture"></param>
    private void OnSimpleTap(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        // This test raycasts physics colliders from the UI camera instead of using
        // UICamera.isOverUI as the drag and pinch handlers do.
        if (IsPointerOverUIObject())
        {
            return;
        }
        GameObject target = gesture.GetCurrentPickedObject();
        if (target != null)
        {
            ElementBase element = target.GetComponent<ElementBase>();
            // Only objects that carry an ElementBase raise the event; taps on empty space or on
            // other colliders are dropped.
            if (element != null && OnSimpleTapEvent != null)
            {
                OnSimpleTapEvent(element);
            }
        }
    }
    /// <summary>
    /// 滑动屏幕事件
    /// </summary>
    /// <param name="gesture"></param>
    private void OnSwipe(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        // Swipes reuse the drag path, so both gestures orbit the camera in the same way.
        OnDrag(gesture);
    }
    /// <summary>
    /// 拖拽场景事件
    /// </summary>
    /// <param name="gesture"></param>
    private void OnDrag(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        if (UICamera.isOverUI)
        {
            return;
        }
        // Scales screen pixels down before rotating, for example a delta of (50, -20) becomes (5,
        // -2).
        Vector2 deltaPosition = gesture.deltaPosition * 0.1f;
        freeLookCamEx.HandleRotationMovement(deltaPosition.x, deltaPosition.y);

        if (OnDragEvent != null)
        {
            OnDragEvent();
        }
    }
    /// <summary>
    /// 拖拽场景开始事件
    /// </summary>
    /// <param name="gesture"></param>
    private void OnDragStart(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        if (UICamera.isOverUI)
        {
            return;
        }
        if (OnDragStartEvent != null)
        {
            OnDragStartEvent();
        }
    }
    /// <summary>
    /// 双指缩放事件
    /// </summary>
    /// <param name="gesture"></param>
    private void OnPinch(HedgehogTeam.EasyTouch.Gesture gesture)
    {
        if (UICamera.isOverUI)
        {
            return;
        }
        // 更改最短距离属性值
        m_ProtectCamera.closestDistance -= gesture.deltaPinch * 0.1f;
        m_ProtectCamera.closestDistance = Mathf.Clamp(m_ProtectCamera.closestDistance, minDistance, maxDistance);
        if (OnPinchEvent != null)
        {
            OnPinchEvent();
        }
    }
    /// <summary>
    /// 触点是否在UI上
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool IsPointerOverUIObject(float x, float y)
    {
        // Needs an active EventSystem in the scene, because EventSystem.current is used here and
        // for the raycast.
        PointerEventData eventDataCurrentPosition
            = new PointerEventData(EventSystem.current);

        eventDataCurrentPosition.position = new Vector2(x, y);

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        // Any hit from any raycaster counts, so the topmost result is never inspected.
        return results.Count > 0;
    }
    /// <summary>
    /// 指针是否在UI元素上
    /// </summary>
    /// <returns></returns>
    public bool IsPointerOverUIObject()
    {
        if (uiCamera != null)
        {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // A hit on a collider with an ElementBase is a scene element rather than UI, so it
                // does not block the tap.
                if (hit.collider.GetComponent<ElementBase>() == null)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
