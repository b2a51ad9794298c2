/*
 * Builds two mirrored flights of stairs in the left and right containers, sized from the first
 * child of the current StageElEGroup's data. Setting Data or editing a step tears down and
 * rebuilds every step through createStepFs, while Change only toggles container visibility, which
 * needs both isShowStepF and the stage's isShowStage. A HUD button is made once per container and
 * flips the flag through changeStepF. StageElEGroup.current must exist whenever Change or a
 * rebuild runs.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class StepFELEGroup : ElementGroup
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened group.
    /// </summary>
    public static StepFELEGroup current;
    protected StepFELEGroupData m_Data;
    public GameObject left;
    public GameObject right;
    /// <summary>
    /// Maps each container to its HUD button; the key check keeps a rebuild from making a second
    /// button.
    /// </summary>
    protected Dictionary<Transform, GameObject> StepFHud = new Dictionary<Transform, GameObject>();
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }
    public StepFELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            base.Data = value;
            createStepFs();
        }
    }
    /// <summary>
    /// 改变所有台阶
    /// </summary>
    public override void Change()
    {
        left.SetActive(Data.isShowStepF && StageElEGroup.current.Data.isShowStage);
        right.SetActive(Data.isShowStepF && StageElEGroup.current.Data.isShowStage);
        base.Change();
    }
    /// <summary>
    /// 改变台级状态
    /// </summary>
    /// <param name="isShowStepF"></param>
    public void Change(bool isShowStepF)
    {
        Data.isShowStepF = isShowStepF;
        Change();
    }
    /// <summary>
    /// 改变单个台级的状态
    /// </summary>
    /// <param name="stepF"></param>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    /// <param name="scale"></param>
    /// <param name="isShowStep"></param>
    public void Change(StepFELE stepF, Vector3 position, Vector3 rotation, Vector3 scale, bool isShowStep)
    {
        // Only the data record is edited here. createStepFs then rebuilds from it, so
        // data.Position.x moves the containers while each step's own transform is recomputed.
        Data.isShowStepF = isShowStep;
        stepF.Data.Position = position;
        stepF.Data.EulerAngles = rotation;
        stepF.Data.Scale = scale;
        createStepFs();
        Change();
    }
    /// <summary>
    /// 创建左右台级
    /// </summary>
    private void createStepFs()
    {
        // Passing true also collects steps in inactive containers, so hidden stairs are removed
        // too.
        StepFELE[] stepFLeft = left.GetComponentsInChildren<StepFELE>(true);
        foreach (var item in stepFLeft)
        {
            base.RemoveElement(item);
        }
        StepFELE[] stepFRight = right.GetComponentsInChildren<StepFELE>(true);
        foreach (var item in stepFRight)
        {
            base.RemoveElement(item);
        }
        // Every child record builds into the same two containers, so with several records the
        // steps accumulate and the last record's Position.x sets the container offsets.
        foreach (var item in Data.childDatas)
        {
            createStepFL(item);
            createStepFR(item);
        }
    }
    private void createStepFL(StepFELEData data)
    {
        if (StageElEGroup.current.Data == null)
        {
            return;
        }
        // Step count comes from the stage height h as n = floor((h + 0.1) / 0.2) - 1. For example,
        // h = 1.0 gives floor(5.5) - 1 = 4 steps, and h = 0.2 gives none.
        float floorHight = StageElEGroup.current.Data.childDatas[0].Scale.y;
        int n = Mathf.FloorToInt((floorHight + 0.1f) / 0.2f) - 1;
        int i;
        for (i = 0; i < n; i++)
        {
            StepFELE step = ElementManager.Get<StepFELE>(data.Id, data.Model);
            step.transform.SetParent(left.transform);
            // Data is assigned before the transform lines, so these local values are written after
            // anything the Data setter applies.
            step.Data = data;
            step.transform.localEulerAngles = Vector3.zero;
            // Each step is 0.2 high and shrinks in depth going up. With n = 4 the depths are 1.2,
            // 0.9, 0.6 and 0.3 at heights 0, 0.2, 0.4 and 0.6.
            step.transform.localScale = new Vector3(data.Scale.x, 0.2f, 0.3f * (n - i));
            step.transform.localPosition = new Vector3(0, 0.2f * i, 0);
            step.SetColor(StageElEGroup.current.Data.childDatas[0].Color);
            AddElement(step);
        }
        Vector3 pos = left.transform.localPosition;
        // Negated for the left container, mirroring the right one's +x offset.
        pos.x = -data.Position.x;
        left.transform.localEulerAngles = new Vector3(0, 0, 0);
        left.transform.localPosition = pos;
        left.SetActive(Data.isShowStepF && StageElEGroup.current.Data.isShowStage);
        // Height comes from the stage's Position.y. The depth offset is the stage's Scale.z minus
        // Position.z, negated inside SetPosition.
        SetPosition(StageElEGroup.current.Data.childDatas[0].Position.y, StageElEGroup.current.Data.childDatas[0].Scale.z - StageElEGroup.current.Data.childDatas[0].Position.z);
        if (!StepFHud.ContainsKey(left.transform))
        {
            GameObject hud = HudManager.instance.GetHud(left.transform, "台阶");
            hud.name = "StepFHud";
            hud.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hud).onClick = changeStepF;
            StepFHud.Add(left.transform, hud);
        }
    }
    private void createStepFR(StepFELEData data)
    {
        if (StageElEGroup.current.Data == null)
        {
            return;
        }
        float floorHight = StageElEGroup.current.Data.childDatas[0].Scale.y;
        int n = Mathf.FloorToInt((floorHight + 0.1f) / 0.2f)-1 ;
        int i;
        for (i = 0; i < n; i++)
        {
            StepFELE step = ElementManager.Get<StepFELE>(data.Id, data.Model);
            step.transform.SetParent(right.transform);
            step.Data = data;
            step.transform.localEulerAngles = Vector3.zero;
            step.transform.localScale = new Vector3(data.Scale.x, 0.2f, 0.3f * (n - i));
            step.transform.localPosition = new Vector3(0, 0.2f * i, 0);
            step.SetColor(StageElEGroup.current.Data.childDatas[0].Color);
            AddElement(step);
        }
        Vector3 pos = right.transform.localPosition;
        pos.x = data.Position.x;
        right.transform.localPosition = pos;
        right.SetActive(Data.isShowStepF && StageElEGroup.current.Data.isShowStage);
        SetPosition(StageElEGroup.current.Data.childDatas[0].Position.y, StageElEGroup.current.Data.childDatas[0].Scale.z - StageElEGroup.current.Data.childDatas[0].Position.z);
        if (!StepFHud.ContainsKey(right.transform))
        {
            GameObject hud = HudManager.instance.GetHud(right.transform, "台阶");
            hud.name = "StepFHud";
            hud.transform.localPosition += new Vector3(0, 2, 0);
            UIEventListener.Get(hud).onClick = changeStepF;
            StepFHud.Add(right.transform, hud);
        }
    }

    /// <summary>
    /// Destroys the children directly rather than through RemoveElement. Unity destroys them at the
    /// end of the frame, so the old steps still exist while the new ones are built.
    /// </summary>
    public void SetHeight(float posY)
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
            createStepFL(item);
            createStepFR(item);
        }
    }
    /// <summary>
    /// Sets both containers to height posY and depth -posZ, keeping their x offsets.
    /// </summary>
    public void SetPosition(float posY, float posZ)
    {
        Vector3 pos = left.transform.localPosition;
        pos.y = posY;
        pos.z = -posZ;
        left.transform.localPosition = pos;

        Vector3 posR = right.transform.localPosition;
        posR.y = posY;
        posR.z = -posZ;
        right.transform.localPosition = posR;
    }
    public void changeStepF(GameObject btn)
    {
        // Flips the flag and lets Change apply it. HUD buttons then dim to alpha 0.4 when hidden
        // and brighten to 0.7 when shown.
        Data.isShowStepF = !Data.isShowStepF;
        Change(Data.isShowStepF);
        if (!Data.isShowStepF)
        {
            foreach (var item in StepFHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (var item in StepFHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
}
