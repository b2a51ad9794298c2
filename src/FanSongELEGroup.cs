/*
 * Builds FanSong items as mirrored pairs. Each entry of Data.childDatas gets a container Left{i}
 * under left and Right{i} under right. The right copy uses the data position; the left copy
 * negates x and the y rotation. Assigning Data or calling Copy rebuilds every pair through
 * createFanSongs. Change with a position edits one item and rebuilds only its container and the
 * mirrored partner, reusing the existing elements. Pairing relies on container names and child
 * order, which Change, Delete and ChildSelected all read. One HUD button per side toggles
 * visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class FanSongELEGroup : ElementGroup
{
    public static FanSongELEGroup current;
    protected FanSongELEGroupData m_Data;
    public GameObject containerPre;
    /// <summary>
    /// When set, createFanSongL and createFanSongR reuse this element instead of fetching a new
    /// one, and skip it during cleanup.
    /// </summary>
    private FanSongELE currentFanSong;
    /// <summary>
    /// Last non-null data passed to createFanSongL or createFanSongR; the container position is
    /// read from it.
    /// </summary>
    private FanSongELEData currentELEData;
    public Transform left;
    public Transform right;

    public Transform leftHud;
    public Transform rightHud;
    /// <summary>
    /// Keyed by leftHud or rightHud, so at most two buttons exist.
    /// </summary>
    protected Dictionary<Transform, GameObject> fansongHud = new Dictionary<Transform, GameObject>();
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }
    public FanSongELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            base.Data = value;
            // The setter rebuilds all pairs directly; visibility is applied inside createFanSongL
            // and createFanSongR.
            createFanSongs();
        }
    }
    public override void Change()
    {
        left.gameObject.SetActive(Data.isShowFanSong);
        right.gameObject.SetActive(Data.isShowFanSong);
        base.Change();
    }
    public void Change(bool isShowFanSong)
    {
        Data.isShowFanSong = isShowFanSong;
        Change();
    }
    public void Change(FanSongELE fanSong, Vector3 position, Vector3 rotation)
    {
        // The new position and rotation go into the element's data; the rebuild below moves the
        // containers to match.
        fanSong.Data.Position = position;
        fanSong.Data.EulerAngles = rotation;
        currentFanSong = fanSong;
        // Slot of the element among its container's children, used to pick the partner at the same
        // slot in the mirrored container.
        int index = 0;
        for (int i = 0; i < fanSong.transform.parent.childCount; i++)
        {
            if (fanSong.transform.parent.GetChild(i) == fanSong.transform)
                index = i;
        }
        // The first letter of the container name tells the side. Substring(4) strips Left and
        // Substring(5) strips Right, so Left3 maps to Right3 and the reverse.
        if (fanSong.transform.parent.name.Substring(0, 1) == "L")
        {
            createFanSongL(fanSong.Data, fanSong.transform.parent);
            Transform container = right.transform.Find("Right" + fanSong.transform.parent.name.Substring(4));
            // The partner becomes current, so createFanSongR keeps it and gives it the edited
            // data.
            currentFanSong = container.GetChild(index).GetComponent<FanSongELE>();
            createFanSongR(fanSong.Data, container);
        }
        else if (fanSong.transform.parent.name.Substring(0, 1) == "R")
        {
            createFanSongR(fanSong.Data, fanSong.transform.parent);
            Transform container = left.transform.Find("Left" + fanSong.transform.parent.name.Substring(5));
            currentFanSong = container.GetChild(index).GetComponent<FanSongELE>();
            createFanSongL(fanSong.Data, container);
        }
        // Cleared so later rebuilds fetch fresh elements.
        currentFanSong = null;
        Change();
    }
    /// <summary>
    /// 删除返送
    /// </summary>
    public void Delete(FanSongELE fansongELE)
    {
        // Items flagged cantremove are left untouched.
        if (fansongELE.Data.cantremove)
            return;
        Data.childDatas.Remove(fansongELE.Data);
        if (fansongELE.transform.parent.name.Substring(0, 1) == "L")
        {
            // The number after the prefix is used as a child index into the other root, so
            // Right{i} is expected at child i of right. The containers themselves stay, now empty.
            int i = int.Parse(fansongELE.transform.parent.name.Substring(4));
            FanSongELE[] eles2 = right.GetChild(i).GetComponentsInChildren<FanSongELE>();
            foreach (var ele in eles2)
            {
                RemoveElement(ele);
            }
        }
        else
        {
            int i = int.Parse(fansongELE.transform.parent.name.Substring(5));
            FanSongELE[] eles2 = left.GetChild(i).GetComponentsInChildren<FanSongELE>();
            foreach (var ele in eles2)
            {
                RemoveElement(ele);
            }
        }
        // Finally the elements in the item's own container are removed.
        FanSongELE[] eles = fansongELE.transform.parent.GetComponentsInChildren<FanSongELE>();
        foreach (var ele in eles)
        {
            RemoveElement(ele);
        }
    }
    /// <summary>
    /// 复制返送
    /// </summary>
    public void Copy(FanSongELE fanSong)
    {
        FanSongELEData fansongData = fanSong.Data;
        Vector3 temp = fansongData.Position;
        // The copy sits one unit further along z, and every pair is rebuilt afterwards.
        temp.z = temp.z + 1;
        FanSongELEData tempData = new FanSongELEData(fansongData.Id, fansongData.Name, fansongData.Model,fansongData.Count,fansongData.Scale, temp,fansongData.EulerAngles, fansongData.Color, fansongData.MapPath, fansongData.Panel);
        Data.childDatas.Add(tempData);
        currentFanSong = null;
        createFanSongs();
    }
    private void createFanSongs()
    {
        FanSongELE[] eles = left.GetComponentsInChildren<FanSongELE>(true);
        foreach (var ele in eles)
        {
            RemoveElement(ele);
        }
        eles = right.GetComponentsInChildren<FanSongELE>(true);
        foreach (var ele in eles)
        {
            RemoveElement(ele);
        }
        // i numbers containers by their place in childDatas, giving the Left{i}/Right{i} pairing.
        int i = 0;
        foreach (var childData in Data.childDatas)
        {
            Transform containerL = GetContainer();
            containerL.name = "Left" + i;
            containerL.SetParent(left);
            createFanSongL(childData, containerL);
            Transform containerR = GetContainer();
            containerR.name = "Right" + i;
            containerR.SetParent(right);
            createFanSongR(childData, containerR);
            i++;
        }
        // Containers left with no children are destroyed, so only containers holding an item
        // remain.
        foreach (Transform item in left.transform)
        {
            if (item.childCount == 0)
                Destroy(item.gameObject);
        }
        foreach (Transform item in right.transform)
        {
            if (item.childCount == 0)
                Destroy(item.gameObject);
        }
    }
    private void createFanSongL(FanSongELEData data, Transform container)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        // Clears the container, keeping currentFanSong when it is already inside, before placing
        // the item.
        FanSongELE[] eles = container.GetComponentsInChildren<FanSongELE>();
        foreach (var ele in eles)
        {
            if (ele == currentFanSong)
                continue;
            RemoveElement(ele);
        }
        if (data != null)
        {
            FanSongELE fanSong;
            if (currentFanSong != null)
            {
                fanSong = currentFanSong;
            }
            else
            {
                fanSong = ElementManager.Get<FanSongELE>(data.Id, data.Model);

            }
            fanSong.transform.SetParent(container.transform);
            fanSong.Data = currentELEData;
            // The element sits at the container origin; the container carries position and
            // rotation.
            fanSong.transform.localPosition = Vector3.zero;
            fanSong.transform.localEulerAngles = Vector3.zero;
            AddElement(fanSong);
            Transform hudPoint = leftHud;
            if (!fansongHud.ContainsKey(hudPoint))
            {
                //获取隐藏按钮
                GameObject btn = HudManager.instance.GetHud(hudPoint, "返送");
                btn.name = "FanSongHud";
                UIEventListener.Get(btn).onClick = changeFanSong;
                fansongHud.Add(hudPoint, btn);
            }
        }

        // The container is tilted -8.5 degrees about x, and the left side negates the y rotation
        // and x. Example: data at (2, 0, 5) with y rotation 30 puts the left container at (-2, 0,
        // 5) with y -30, and the right one at (2, 0, 5) with y 30.
        container.localEulerAngles = new Vector3(-8.5f, -data.EulerAngles.y, 0);
        Vector3 position = container.localPosition;
        position.z = currentELEData.Position.z;
        position.x = -currentELEData.Position.x;
        position.y = currentELEData.Position.y;
        container.localPosition = position;
        left.gameObject.SetActive(Data.isShowFanSong);
        // Lifts both roots to the top of the first stage element, so StageElEGroup.current must
        // hold at least one child data.
        SetPosition(StageElEGroup.current.Data.childDatas[0].Scale.y + StageElEGroup.current.Data.childDatas[0].Position.y);
    }
    private void createFanSongR(FanSongELEData data, Transform container)
    {
        if (data != null)
        {
            currentELEData = data;
        }
        FanSongELE[] eles = container.GetComponentsInChildren<FanSongELE>();
        foreach (var ele in eles)
        {
            if (ele == currentFanSong)
                continue;
            RemoveElement(ele);
        }
        if (data != null)
        {
            FanSongELE fanSong;
            if (currentFanSong != null)
            {
                fanSong = currentFanSong;
            }
            else
            {
                fanSong = ElementManager.Get<FanSongELE>(data.Id, data.Model);

            }
            fanSong.transform.SetParent(container.transform);
            fanSong.Data = currentELEData;
            fanSong.transform.localPosition = Vector3.zero;
            fanSong.transform.localEulerAngles = Vector3.zero;
            AddElement(fanSong);
            Transform hudPoint = rightHud;
            if (!fansongHud.ContainsKey(hudPoint))
            {
                //获取隐藏按钮
                GameObject btn = HudManager.instance.GetHud(hudPoint, "返送");
                btn.name = "FanSongHud";
                UIEventListener.Get(btn).onClick = changeFanSong;
                fansongHud.Add(hudPoint, btn);
            }
        }
        // Right side: x and y rotation are taken from the data unchanged.
        container.localEulerAngles = new Vector3(-8.5f, data.EulerAngles.y, 0);
        Vector3 position = container.localPosition;
        position.z = currentELEData.Position.z;
        position.x = currentELEData.Position.x;
        position.y = currentELEData.Position.y;
        container.localPosition = position;
        right.gameObject.SetActive(Data.isShowFanSong);
        SetPosition(StageElEGroup.current.Data.childDatas[0].Scale.y + StageElEGroup.current.Data.childDatas[0].Position.y);
    }
    /// <summary>
    /// 获取元素的父级容器
    /// </summary>
    private Transform GetContainer()
    {
        // New container parented to this group at the origin with unit scale; createFanSongs then
        // moves it under left or right.
        GameObject go = Instantiate(containerPre, transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.transform;
    }
    protected override void ChildSelected(ElementBase element)
    {
        base.ChildSelected(element);
        // The element's parent is its container, so the grandparent is the left or right root,
        // whose name becomes targetKey.
        targetKey = target.transform.parent.parent.name;
    }
    protected override void ChildUnselect(ElementBase element)
    {
        base.ChildUnselect(element);
        targetKey = string.Empty;
    }
    /// <summary>
    /// 设置返送位置忽略高度之间的差值
    /// </summary>
    public void SetPosition(float posY)
    {
        // Both roots sit at posY plus 0.10 with x and z at zero; only the containers carry
        // horizontal offsets.
        left.transform.localPosition = new Vector3(0, posY + 0.10f, 0);
        right.transform.localPosition = new Vector3(0, posY + 0.10f, 0);
    }
    public void changeFanSong(GameObject btn)
    {
        // Toggles visibility, then dims buttons to alpha 0.4 when hidden or sets them to 0.7 when
        // shown.
        Data.isShowFanSong = !Data.isShowFanSong;
        Change(Data.isShowFanSong);
        if (!Data.isShowFanSong)
        {
            foreach (var item in fansongHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (var item in fansongHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
}
