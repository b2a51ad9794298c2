/*
 * Builds and maintains a mirrored block of chairs from the group data. Every seat is laid out
 * twice: once under the left container at negative x, and once under the right container at
 * positive x. Setting Data, or calling any Change overload, leads into Change(). Change() rebuilds
 * all chairs through createChairs, then places and rotates the two containers as mirror images and
 * shows or hides them. Row and column groups in Data.rows and Data.columns drive the grid. One HUD
 * button per container toggles visibility of both sides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChairELEGroup : ElementGroup
{
    /// <summary>
    /// Assigned in Awake, so it holds the last awakened instance and other code can reach the group
    /// without a reference.
    /// </summary>
    public static ChairELEGroup current;
    /// <summary>
    /// Typed copy of the group data. The Data setter points this field and the base group data at
    /// the same object.
    /// </summary>
    protected ChairELEGroupData m_Data;
    public GameObject left;
    public GameObject right;
    /// <summary>
    /// Number of chairs built by the last createChairs call, counting both sides.
    /// </summary>
    private int m_total;
    /// <summary>
    /// Maps each container's HudTran child to its toggle button, so a container gets one button no
    /// matter how often chairs are rebuilt.
    /// </summary>
    protected Dictionary<Transform, GameObject> chairHud = new Dictionary<Transform, GameObject>();
    protected override void Awake()
    {
        current = this;
        base.Awake();
    }
    public ChairELEGroupData Data
    {
        get
        {
            return m_Data;
        }
        set
        {
            // Both fields are assigned before Change, so the rebuild and the base SetPosition read
            // the new data.
            m_Data = value;
            base.Data = value;
            Change();
        }
    }
    public override void Change()
    {
        createChairs();
        // The two containers mirror each other across x, and both move back by posZ.
        left.transform.localPosition = new Vector3(-Data.posX, 0, -Data.posZ);
        right.transform.localPosition = new Vector3(Data.posX, 0, -Data.posZ);
        foreach (Transform item in left.transform)
        {
            if (item != null)
            {
                item.transform.localEulerAngles = new Vector3(0, Data.rotationY, 0);
            }
        }
        foreach (Transform item2 in right.transform)
        {
            if (item2 != null)
            {
                // The right side gets the negated angle, so the two halves are mirror images.
                item2.transform.localEulerAngles = new Vector3(0, -Data.rotationY, 0);
            }
        }
        left.SetActive(Data.isShowChair);
        right.SetActive(Data.isShowChair);
        // The base Change reapplies the stored group position and raises OnValueChangeEvent.
        base.Change();
    }
    public void Change(bool isShowChair)
    {
        Data.isShowChair = isShowChair;
        Change();
    }
    public void Change(ChairELE chairELE, ChairMatrixData row, ChairMatrixData column, int rowCount, int columnCount, float rowSpace, float columnSpace, float posX, float posZ, Color color, Color colorJie,
        float rowsSpace, float columnsSpace, bool isShowSiDai,float rotationY,bool isShowBei)
    {
        // The passed row and column groups receive the counts and the spacing between groups. Data
        // keeps the spacing between single seats. Change then rebuilds the whole grid from these
        // values.
        row.count = rowCount;
        column.count = columnCount;
        row.space = rowsSpace;
        column.space = columnsSpace;
        Data.rowCount = rowCount;
        Data.columnCount = columnCount;
        Data.rowSpace = rowSpace;
        Data.columnSpace = columnSpace;
        Data.posX = posX;
        Data.posZ = posZ;
        Data.color = color;
        Data.isShowSiDai = isShowSiDai;
        Data.isShowBei = isShowBei;
        Data.rotationY = rotationY;
        Data.colorJie = colorJie;
        // The ribbon color is set here on the passed chair only; createChair applies Data.colorJie
        // to every rebuilt chair.
        chairELE.SetSiDaiColor(colorJie);
        ChangeBei();
        ChangeSiDai();
        Change();
    }
    /// <summary>
    /// 设置行数造成的改变
    /// </summary>
    public ChairMatrixData ChangeRows(ChairMatrixData row, int rowsCount)
    {
        // Only the last group is touched. A larger count appends a copy of its count and spacing;
        // any other count removes it. Example: with three groups, rowsCount 4 adds a fourth group
        // copying the third, while rowsCount 3 or less removes the third. The list must not be
        // empty, because its last entry is read first.
        ChairMatrixData tempRow = Data.rows[Data.rows.Count - 1];
        //Row的个数大于Row的集合数
        if (rowsCount > Data.rows.Count)
        {
            ChairMatrixData addRow = new ChairMatrixData();
            addRow.count = tempRow.count;
            addRow.space = tempRow.space;
            Data.rows.Add(addRow);
            Change();
            //返回改变过的Row
            return addRow;
        }
        //Row的个数小于Row的集合数
        else
        {
            Data.rows.Remove(tempRow);
            Change();
            //返回改变过的Row
            return tempRow;
        }
    }
    /// <summary>
    /// 设置列数造成的改变
    /// </summary>
    public ChairMatrixData ChangeColumns(ChairMatrixData column, int columnsCount)
    {
        // Same rule as ChangeRows applied to Data.columns: grow by copying the last group,
        // otherwise drop it. The list must hold at least one group.
        ChairMatrixData tempColumn = Data.columns[Data.columns.Count - 1];
        //Column的个数大于Column的集合数
        if (columnsCount > Data.columns.Count)
        {
            ChairMatrixData addColumn = new ChairMatrixData();
            addColumn.count = tempColumn.count;
            addColumn.space = tempColumn.space;
            Data.columns.Add(addColumn);
            Change();
            //返回改变过的Column
            return addColumn;
        }
        //Column的个数不大于Column的集合数
        else
        {
            Data.columns.Remove(tempColumn);
            Change();
            //返回改变过的Column
            return tempColumn;
        }
    }
    /// <summary>
    /// 改变四袋色带
    /// </summary>
    public void ChangeSiDai()
    {
        foreach (Transform item in left.transform)
        {
            // HudTran is the container's HUD anchor and carries no ChairELE, so it is skipped
            // before GetComponent.
            if (item != null && item.name != "HudTran")
            {
                // Ribbons show only when both the ribbon flag and the back flag are on.
                item.GetComponent<ChairELE>().SetSiDaiActive(Data.isShowSiDai && Data.isShowBei);
            }
        }
        foreach (Transform item2 in right.transform)
        {
            if (item2 != null && item2.name != "HudTran")
            {
                item2.GetComponent<ChairELE>().SetSiDaiActive(Data.isShowSiDai && Data.isShowBei);
            }
        }
    }
    /// <summary>
    /// 改变背后的色带
    /// </summary>
    public void ChangeBei()
    {
        foreach (Transform item in left.transform)
        {
            if (item != null && item.name != "HudTran")
            {
                // Applies the back display flag to every chair in both containers.
                item.GetComponent<ChairELE>().SetBei(Data.isShowBei);
            }
        }
        foreach (Transform item2 in right.transform)
        {
            if (item2 != null && item2.name != "HudTran")
            {
                item2.GetComponent<ChairELE>().SetBei(Data.isShowBei);
            }
        }
    }
    public void createChairs()
    {
        //资源回收
        ChairELE[] eles = left.GetComponentsInChildren<ChairELE>(true);
        foreach (var ele in eles)
        {
            RemoveElement(ele);
        }
        eles = right.GetComponentsInChildren<ChairELE>(true);
        foreach (var ele in eles)
        {
            RemoveElement(ele);
        }
        m_total = 0;
        float tempHeight = 0;
        // Depth starts at 0 and moves toward negative z. Each row group first adds its own space.
        // Each row inside the group takes 0.5, plus rowSpace between rows. Width works the same
        // way per column group, using ChairELE.WIDTH and columnSpace. Example: one row group
        // (count 2, space 1), one column group (count 2, space 0.5), rowSpace 0.3, columnSpace
        // 0.1. The first row is at z -1 with x 0.5 and 0.6 + WIDTH; the second row is at z -1.8.
        foreach (ChairMatrixData row in Data.rows)
        {
            tempHeight -= row.space;
            for (int x = 0; x < row.count; x++)
            {
                float tempWidth = 0;
                foreach (ChairMatrixData column in Data.columns)
                {
                    tempWidth += column.space;
                    for (int i = 0; i < column.count; i++)
                    {
                        createChair(left.transform, new Vector3(-tempWidth, 0.2f, tempHeight), row, column);
                        // Each placement builds two chairs, so m_total ends at twice the number of
                        // grid cells.
                        m_total++;
                        createChair(right.transform, new Vector3(tempWidth, 0.2f, tempHeight), row, column);
                        m_total++;
                        tempWidth += ChairELE.WIDTH;
                        if (i < column.count - 1)
                        {
                            tempWidth += Data.columnSpace;
                        }
                    }
                }
                // rowSpace is added only between rows of one group, never after the last row.
                tempHeight -= 0.5f;
                if (x < row.count - 1)
                {
                    tempHeight -= Data.rowSpace;
                }
            }
        }
    }
    private void createChair(Transform container,Vector3 position,ChairMatrixData row,ChairMatrixData column)
    {
        // Chairs are fetched from ElementManager by the group's childId and given fresh data
        // carrying the computed position and the group color.
        ChairELE chair = ElementManager.Get<ChairELE>(Data.childId, ChairELE.MODEL);
        chair.transform.SetParent(container);
        //把行列的数据赋予chairele，用于计算
        chair.row = row;
        chair.column = column;
        chair.Data = new ChairELEData(3, "椅子", ChairELE.MODEL, 1, new Vector3(0.5f, 0.4f, 0.5f), position, Vector3.zero, Data.color, null, PanelName.Panel_Chair);
        AddElement(chair);
        // The button is created only the first time this container's HudTran is seen.
        Transform hudTran = container.Find("HudTran");
        if (!chairHud.ContainsKey(hudTran))
        {
            //获取隐藏按钮
            GameObject btn = HudManager.instance.GetHud(hudTran, "椅子");
            btn.name = "chairHud";
            UIEventListener.Get(btn).onClick = changeChair;
            chairHud.Add(hudTran, btn);
        }
        // Ribbon color and the back and ribbon visibility are reapplied to all chairs in both
        // containers after each chair is added.
        chair.SetSiDaiColor(Data.colorJie);
        ChangeBei();
        ChangeSiDai();
    }
    public int Total
    {
        get
        {
            return m_total;
        }
    }
    public void changeChair(GameObject btn)
    {
        // Toggles the flag and rebuilds through Change(bool). Then all buttons are dimmed to alpha
        // 0.4 when hidden, or set to 0.7 when shown.
        Data.isShowChair = !Data.isShowChair;
        Change(Data.isShowChair);
        if (!Data.isShowChair)
        {
            foreach (var item in chairHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.4f);
            }
        }
        else
        {
            foreach (var item in chairHud)
            {
                item.Value.GetComponent<UIButton>().defaultColor = new Color(0, 1, 1, 0.7f);
            }
        }
    }
}
