/*
 * Builds two flights of stairs on either side of the stage, in left and right containers turned
 * +90 and -90 degrees about Y and sized from the first child of the current StageElEGroup's data.
 * Setting Data or editing a step rebuilds all steps through createStepSs, while Change only
 * toggles visibility, which needs both isShowStepS and the stage's isShowStage. One HUD button per
 * container flips the flag, and StageElEGroup.current must exist whenever Change or a rebuild
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepSELEGroup : ElementGroup
{
    /// <summary>
    /// Assigned in Awake, so it holds the group awakened last.
    /// </summary>
    public static StepSELEGroup current;
    protected StepSELEGroupData m_Data;
    public GameObject left;
    public GameObject right;
    /// <summary>
    /// One HUD button per container; the ContainsKey check stops rebuilds from adding duplicates.
    /// </summary>
    protected Dictionary<Transform, GameObject> StepSHud = new Dictionary<Transform, GameObject>();
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }
    public StepSELEGroupData Data
    {
        get
        {
            return m_Data;
        }

        set
        {
            m_Data = value;
            base.Data = value;
            createStepSs();
        }
    }
    /// <summary>
    /// 改变所有台阶
    /// </summary>
    public override void Change()
    {
        left.SetActive(Data.isShowStepS && StageElEGroup.current.Data.isShowStage);
        right.SetActive(Data.isShowStepS && StageElEGroup.current.Data.isShowStage);
        base.Change();
    }
    /// <summary>
    /// 改变台级状态
    /// </summary>
    /// <param name="isShowStepS"></param>
    public void Change(bool isShowStepS)
    {
        Data.isShowStepS = isShowStepS;
        Change();
    }
    /// <summary>
    /// 改变单个台级的状态
    /// </summary>
    /// <param name="stepS"></param>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    /// <param name="scale"></param>
    /// <param name="isShowStep"></param>
    public void Change(StepSELE stepS, Vector3 position, Vector3 rotation, Vector3 scale, bool isShowStep)
    {
        // Edits only the step's data record. createStepSs rebuilds afterwards, so data.Position.z
        // moves the containers while the step transforms are recomputed.
        Data.isShowStepS = isShowStep;
        stepS.Data.Position = position;
        stepS.Data.EulerAngles = rotation;
        stepS.Data.Scale = scale;
        createStepSs();
        Change();
    }
    /// <summary>
    /// 创建左右台级
    /// </summary>
    private void createStepSs()
    {
        // The true flag includes inactive children, so steps in hidden containers are removed as
        // well.
        StepSELE[] stepSLeft = left.GetComponentsInChildren<StepSELE>(true);
        foreach (var item in stepSLeft)
        {
            base.RemoveElement(item);
        }
        StepSELE[] stepSRight = right.GetComponentsInChildren<StepSELE>(true);
        foreach (var item in stepSRight)
        {
            base.RemoveElement(item);
        }
        // All records build into the same two containers, so with several records the steps
        // accumulate and the last record's Position.z wins.
        foreach (var item in Data.childDatas)
        {
            createStepSL(item);
            createStepSR(item);
        }
    }
    private void createStepSL(StepSELEData data)
    {
        if (StageElEGroup.current.Data == null)
        {
            return;
        }
        // n = floor((h + 0.1) / 0.2) - 1 for stage height h. For example, h = 0.6 gives floor(3.5)
        // - 1 = 2 steps, and any h below 0.3 gives none.
        float floorHight = StageElEGroup.current.Data.childDatas[0].Scale.y;
        int n = Mathf.FloorToInt((floorHight + 0.1f) / 0.2f) - 1;
        int i;
        for (i = 0; i < n; i++)
        {
            StepSELE step = ElementManager.Get<StepSELE>(data.Id, data.Model);
            step.transform.SetParent(left.transform);
            // Data comes first so the local rotation, scale and position below are the last values
            // written here.
            step.Data = data;
            step.transform.localEulerAngles = Vector3.zero;
            // Steps are 0.2 high and get shallower upward. With n = 2 the depths are 0.6 and 0.3
            // at heights 0 and 0.2.
            step.transform.localScale = new Vector3(data.Scale.x, 0.2f, 0.3f * (n - i));
            step.transform.localPosition = new Vector3(0, 0.2f * i, 0);
            step.SetColor(StageElEGroup.current.Data.childDatas[0].Color);
            AddElement(step);
        }
        Vector3 pos = left.transform.localPosition;
        // Only z comes from the record; x is set afterwards by SetPosition from the stage.
        pos.z = data.Position.z;
        // Turned 90 degrees about Y, against -90 for the right container, so the two flights face
        // opposite directions.
        left.transform.localEulerAngles = new Vector3(0, 90, 0);
        left.transform.localPosition = pos;
        left.SetActive(Data.isShowStepS && StageElEGroup.current.Data.isShowStage);
        // Passes the stage's Position.x, which SetPosition offsets by half the stage width for
        // each side.
        SetPosition(StageElEGroup.current.Data.childDatas[0].Position.y, StageElEGroup.current.Data.childDatas[0].Position.x);
        if (!StepSHud.ContainsKey(left.transform))
        {
            GameObject hud = HudManager.instance.GetHud(left.transform, "台阶");
            hud.name = "StepSHud";
            hud.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hud).onClick = changeStepS;
            StepSHud.Add(left.transform, hud);
        }
    }
    private void createStepSR(StepSELEData data)
    {
        if (StageElEGroup.current.Data == null)
        {
            return;
        }
        float floorHight = StageElEGroup.current.Data.childDatas[0].Scale.y;
        int n = Mathf.FloorToInt((floorHight + 0.1f) / 0.2f) - 1;
        int i;
        for (i = 0; i < n; i++)
        {
            StepSELE step = ElementManager.Get<StepSELE>(data.Id, data.Model);
            step.transform.SetParent(right.transform);
            step.Data = data;
            step.transform.localEulerAngles = Vector3.zero;
            step.transform.localScale = new Vector3(data.Scale.x, 0.2f, 0.3f * (n - i));
            step.transform.localPosition = new Vector3(0, 0.2f * i, 0);
            step.SetColor(StageElEGroup.current.Data.childDatas[0].Color);
            AddElement(step);
        }
        Vector3 pos = right.transform.localPosition;
        pos.z = data.Position.z;
        right.transform.localEulerAngles = new Vector3(0, -90, 0);
        right.SetActive(Data.isShowStepS && StageElEGroup.current.Data.isShowStage);
        right.transform.localPosition = pos;
        SetPosition(StageElEGroup.current.Data.childDatas[0].Position.y, StageElEGroup.current.Data.childDatas[0].Position.x);
        if (!StepSHud.ContainsKey(right.transform))
        {
            GameObject hud = HudManager.instance.GetHud(right.transform, "台阶");
            hud.name = "StepSHud";
            hud.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hud).onClick = changeStepS;
            StepSHud.Add(right.transform, hud);
        }
    }

    /// <summary>
    /// Destroys children directly instead of using RemoveElement. Unity removes them at the end of
    /// the frame, so the old and new steps coexist until then.
    /// </summary>
    public void SetHeight()
    {
        foreach (Transform item in left.transform)
        {
            Destroy(item.gameObject);
        }
        foreach (Transform item in right.transform)
        {
            Destroy(item.gameObject);
        }
        foreach (var item in Data.childDatas)
        {
            createStepSL(item);
            createStepSR(item);
        }
    }
    public void SetPosition(float posY, float posX)
    {
        Vector3 pos = left.transform.localPosition;
        pos.y = posY;
        // Left sits half the stage width left of posX and right half a width to its right, e.g.
        // stage x 0 and width 10 give -5 and 5.
        pos.x = posX - StageElEGroup.current.Data.childDatas[0].Scale.x / 2;
        left.transform.localPosition = pos;

        Vector3 posR = right.transform.localPosition;
        posR.y = posY;
        posR.x = posX + StageElEGroup.current.Data.childDatas[0].Scale.x / 2;
        right.transform.localPosition = posR;
    }
    public void changeStepS(GameObject btn)
    {
        // Toggles the flag and lets Change apply it. HUD buttons then get alpha 0.4 when hidden
        // and 0.7 when shown.
        Data.isShowStepS = !Data.isShowStepS;
        Change(Data.isShowStepS);
        if (!Data.isShowStepS)
        {
            foreach (var item in StepSHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (var item in StepSHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
}
