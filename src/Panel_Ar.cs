/*
 * Panel that switches the scene between normal and AR viewing. OnInitFront sets panel options,
 * OnInitSkinFront names the skin prefab, and OnInit then calls InitData, which caches the button's
 * child states and wires its click to Change. Change flips isAr and toggles the cameras, EasyTouch
 * cameras, scene scale, a spawned ground plane, the HUD and light intensity. Leaving AR undoes
 * each of these steps.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class Panel_Ar : PanelBase
{
    TweenPosition tween;

    UIButton arBtn;

    GameObject enter;

    GameObject exit;

    GameObject fuzi;

    GameObject leanTouch;

    /// <summary>
    /// Starts false, so the first click enters AR.
    /// </summary>
    bool isAr;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Ar;
        this._openDuration = 0.5f;
        this._showStyle = PanelMgr.PanelShowStyle.RightToSlide;
        this._maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        this._cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Ar");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }


    private void InitData()
    {
        tween = skin.transform.Find("ToggleWidget").GetComponent<TweenPosition>();

        arBtn = tween.transform.Find("PanelAr").GetComponent<UIButton>();

        enter = arBtn.transform.Find("Enter").gameObject;

        exit = arBtn.transform.Find("Exit").gameObject;

        
        enter.gameObject.SetActive(true);
        exit.gameObject.SetActive(false);

        // Bound by method name, so renaming Change breaks the click without any compile error.
        EventDelegate ed = new EventDelegate(this, "Change");

        // HUD container, hidden while in AR.
        fuzi = GameObject.Find("UI Root/HudContainer").gameObject;

        arBtn.onClick.Add(ed);

        leanTouch = GameObject.Find("LeanTouch");

        // Touch handling stays off until AR is entered.
        leanTouch.SetActive(false);
    }


    public void Change()
    {
        isAr = !isAr;
        if (isAr)
        {
            enter.gameObject.SetActive(false);
            exit.gameObject.SetActive(true);
            leanTouch.SetActive(true);

            HandoverCamera.mainCamera.gameObject.SetActive(false);
            HandoverCamera.arCamera.gameObject.SetActive(true);

            // EasyTouch's camera list is swapped to match whichever camera is active.
            EasyTouch.AddCamera(HandoverCamera.arCamera);
            EasyTouch.RemoveCamera(HandoverCamera.mainCamera);
            PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Start);

            FloorELEGroup.current.Change(false);
            BackgroundELEGroup.current.Change(false);


            // Halves the scene in AR; the exit branch restores scale 1.
            GameObject.Find("3DScenes/3DScene").transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            GameObject plane = Resources.Load<GameObject>("Element/Plane");
            // Instantiate names the copy Plane(Clone), which is the name the exit branch looks up
            // to destroy it.
            GameObject plane_0 = GameObject.Instantiate(plane);
            plane_0.transform.SetParent(GameObject.Find("3DScenes/3DScene/3DScene").transform);

            fuzi.SetActive(false);

            SetLight(1f);
        }
        else
        {
            enter.gameObject.SetActive(true);
            exit.gameObject.SetActive(false);
            leanTouch.SetActive(false);
            
            HandoverCamera.mainCamera.gameObject.SetActive(true);
            HandoverCamera.arCamera.gameObject.SetActive(false);

            EasyTouch.AddCamera(HandoverCamera.mainCamera);
            EasyTouch.RemoveCamera(HandoverCamera.arCamera);


            GameObject.Find("3DScenes/3DScene").transform.localScale = new Vector3(1, 1, 1);

            // Destroys the first Plane(Clone) found under that path; each entry into AR creates
            // one.
            GameObject.Destroy(GameObject.Find("3DScenes/3DScene/3DScene/Plane(Clone)").gameObject);
            PanelMgr.GetInstance.HidePanel(PanelName.Panel_Start);

            fuzi.SetActive(true);

            SetLight(2.7f);
        }
        

    }

    /// <summary>
    /// Sets the same intensity on every direct child of Other, e.g. 1 in AR and 2.7 outside it.
    /// Each child must carry a Light or this throws.
    /// </summary>
    void SetLight(float num)
    {
        GameObject lights = GameObject.Find("3DScenes/3DScene/3DScene/Other").gameObject;

        foreach (Transform item in lights.transform)
        {
            item.GetComponent<Light>().intensity = num;
        }
    }
}
