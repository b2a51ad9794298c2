/*
 * Builds the stage pieces under main from Data.childDatas, each with a HUD button that toggles its
 * visibility, and treats the first entry as the main stage whose size and height drive the other
 * pieces. Editing any piece rebuilds all of them and then pushes the main stage's top (Position.y
 * + Scale.y) and its depth to the other groups through their current instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageElEGroup : ElementGroup
{
    public static StageElEGroup current;

    public Transform main;
    protected StageELEGroupData m_Data;
    protected Dictionary<StageElE, GameObject> StageHud = new Dictionary<StageElE, GameObject>();
    public StageELEGroupData Data
    {
        set
        {
            m_Data = value;
            base.Data = value;

            CreateStages();
        }
        get
        {
            return m_Data;
        }
    }
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }
    /// <summary>
    /// Removes every stage element under main, inactive ones included, and recreates them in
    /// childDatas order, so entry 0 is built before any T台 piece that reads it.
    /// </summary>
    void CreateStages()
    {
        StageElE[] oldChildren = main.GetComponentsInChildren<StageElE>(true);
        foreach (StageElE childred in oldChildren)
        {
            RemoveElement(childred);
        }
        foreach (StageELEData childData in Data.childDatas)
        {
            CreateStage(childData);
        }
    }
    /// <summary>
    /// Shows or hides every piece with this name: the T台 piece follows isShowT, and all other
    /// pieces follow isShowStage.
    /// </summary>
    public void Change(string name)
    {
        foreach (Transform item in main)
        {
            StageElE stageElE = item.GetComponent<StageElE>();
            if (stageElE.Data.Name == name)
            {
                if (name == "T台")
                {
                    stageElE.gameObject.SetActive(Data.isShowT);
                }
                else
                {
                    stageElE.gameObject.SetActive(Data.isShowStage);
                }
            }
        }
    }
    void CreateStage(StageELEData data)
    {

        StageElE target = ElementManager.Get<StageElE>(data.Id, data.Model);

        target.transform.SetParent(main.transform);
        // The T台 piece takes its height from the first entry and its z position from that entry's
        // Position.z minus Scale.z (10 - 4 gives 6). These values are written back into the data,
        // so they persist across rebuilds.
        if (data.Name == "T台")
        {
            data.Scale = new Vector3(data.Scale.x, Data.childDatas[0].Scale.y, data.Scale.z);
            data.Position = new Vector3(data.Position.x, data.Position.y, Data.childDatas[0].Position.z - Data.childDatas[0].Scale.z);
        }
        target.Data = data;
        AddElement(target);
        Change(data.Name);

        Transform hud = target.hudTran;
        // The ContainsKey check keeps at most one HUD button per element.
        if (!StageHud.ContainsKey(target))
        {
            GameObject hudObj = HudManager.instance.GetHud(hud, data.Name);
            hudObj.name = "StageHud";
            UIEventListener.Get(hudObj).onClick = changeStage;
            StageHud.Add(target, hudObj);
        }
    }
    /// <summary>
    /// Applies the new transform to the target's data and the colour to every entry and element,
    /// rebuilds all pieces, then repositions the dependent groups from entry 0. With Position.y 0.5
    /// and Scale.y 1, the screens, side screens, HumanELEGroup and FanSongELEGroup are placed at
    /// 1.5.
    /// </summary>
    public void Change(StageElE target, Vector3 pos, Vector3 rot, Vector3 sca, Color color)
    {
        target.Data.Position = pos;
        target.Data.EulerAngles = rot;
        target.Data.Scale = sca;
        for (int i = 0; i < Data.childDatas.Count; i++)
        {
            Data.childDatas[i].Color = color;
        }
        foreach (Transform item in main)
        {
            StageElE stageElE = item.GetComponent<StageElE>();
            stageElE.SetColor(color);

        }
        CreateStages();
        target.ChangeItem();
        ScreenELEGroup.current.SetPosition(Data.childDatas[0].Scale.y+ Data.childDatas[0].Position.y);
        SideScreenELEGroup.current.SetPosition(Data.childDatas[0].Scale.y + Data.childDatas[0].Position.y);
        StepFELEGroup.current.SetHeight(Data.childDatas[0].Scale.y);
        StepFELEGroup.current.SetPosition(Data.childDatas[0].Position.y, Data.childDatas[0].Scale.z-Data.childDatas[0].Position.z);
        StepSELEGroup.current.SetHeight();
        StepSELEGroup.current.SetPosition(Data.childDatas[0].Position.y, Data.childDatas[0].Position.x);
        HumanELEGroup.current.SetPosition(Data.childDatas[0].Position.y + Data.childDatas[0].Scale.y);
        FanSongELEGroup.current.SetPosition(Data.childDatas[0].Position.y + Data.childDatas[0].Scale.y);
        LightBeam3ELEGroup.current.SetPosition(Data.childDatas[0].Position.x, Data.childDatas[0].Position.y + Data.childDatas[0].Scale.y, Data.childDatas[0].Position.z);
        LogoELEGroup.current.SetPosition();
    }
    /// <summary>
    /// The clicked HUD's label text is the piece name, and it picks which flag to toggle. Only
    /// buttons for pieces with that name are recoloured; the step and logo groups are then
    /// refreshed.
    /// </summary>
    public void changeStage(GameObject btn)
    {
        string name = btn.GetComponent<UILabel>().text;
        if (name == "T台")
        {
            Data.isShowT = !Data.isShowT;
        }
        else
        {
            Data.isShowStage = !Data.isShowStage;
        }
        Change(name);
        bool isShown = name == "T台" ? Data.isShowT : Data.isShowStage;
        foreach (KeyValuePair<StageElE, GameObject> kv in StageHud)
        {
            if (kv.Key.Data.Name == name)
            {
                kv.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, !isShown ? 0.4f : 0.7f);
            }
        }
        StepSELEGroup.current.Change();
        StepFELEGroup.current.Change();
        LogoELEGroup.current.Change();
    }
}
