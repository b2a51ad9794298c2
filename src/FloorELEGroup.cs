/*
 * Creates the floor elements under main from Data.childDatas, each with a HUD button that toggles
 * visibility of the whole floor. Setting Data and the full edit overload rebuild every floor,
 * while the texture overload updates only the one element. Change applies isShowFloor to main and
 * then runs the base position update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FloorELEGroup : ElementGroup
{
    public static FloorELEGroup current;
    protected FloorELEGroupData m_Data;
    public GameObject main;
    /// <summary>
    /// Keyed by element instance, so an instance handed out again keeps its existing button.
    /// </summary>
    protected Dictionary<FloorELE, GameObject> FloorHud = new Dictionary<FloorELE, GameObject>();
    protected override void Awake()
    {
        current = this;
        // Emptied on Awake, so button bookkeeping starts fresh for this instance.
        FloorHud.Clear();
        base.Awake();
    }
    public FloorELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            base.Data = value;
            createFloors();
        }
    }
    public override void Change()
    {
        main.SetActive(Data.isShowFloor);
        base.Change();
    }
    public void Change(bool isShowFloor)
    {
        Data.isShowFloor = isShowFloor;
        Change();
    }
    public void Change(FloorELE floor,string texture)
    {
        floor.Data.MapPath = texture;
        floor.SetMap(texture);
        Change();
    }
    public void Change(FloorELE floor, Vector3 position, Vector3 scale, Color color,float floorIn,bool isShowTexture)
    {
        Data.isShowTexture = isShowTexture;
        // Height is fixed at 0.32 whatever y is passed in; x and z come from position.
        floor.Data.Position = new Vector3(position.x, 0.32f, position.z);
        floor.Data.Scale = scale;
        floor.Data.Color = color;
		floor.Data.floorIn = floorIn;
		floor.SetIn (floorIn);
        floor.SetColor(color);
        floor.SetTexActive(isShowTexture);
        // All floors are rebuilt from their data after the edit.
        createFloors();
        Change();
    }
    private void createFloors()
    {
        FloorELE[] eles = main.GetComponentsInChildren<FloorELE>(true);
        foreach (var ele in eles)
        {
            RemoveElement(ele);
        }
        foreach (FloorELEData item in Data.childDatas)
        {
            createFloor(item);
        }
    }
    private void createFloor(FloorELEData data)
    {
        FloorELE floot = ElementManager.Get<FloorELE>(data.Id, data.Model);
        floot.transform.SetParent(main.transform);
        floot.Data = data;
        floot.transform.localPosition = new Vector3(data.Position.x, data.Position.y, data.Position.z);
        floot.transform.localScale = new Vector3(data.Scale.x, data.Scale.y, data.Scale.z);
        // Every floor is turned 180 degrees about y, and its position and scale are copied from
        // its data.
        floot.transform.localEulerAngles = new Vector3(0, 180, 0);
        floot.SetTexActive(Data.isShowTexture);
        main.gameObject.SetActive(Data.isShowFloor);
        AddElement(floot);
        Transform hudTran = floot.hudTran;
        if (!FloorHud.ContainsKey(floot))
        {
            //获取隐藏按钮
            GameObject btn = HudManager.instance.GetHud(hudTran, "场地");
            btn.name = "FloorHud";
            UIEventListener.Get(btn).onClick = changeFloor;
            FloorHud.Add(floot, btn);
        }
    }
    public void changeFloor(GameObject btn)
    {
        Data.isShowFloor = !Data.isShowFloor;
        Change();
        foreach (var item in FloorHud)
        {
            // Buttons go to alpha 0.4 when the floor is hidden and 0.6 when shown.
            item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, (!Data.isShowFloor) ? 0.4f : 0.6f);
        }
    }
}
