/*
 * Editing panel for a chair array, opened with a chair element as its first argument. It copies
 * the chair group's layout into its input widgets: row and column counts, spacings, position,
 * rotation, two colours and the IsShowSiDai and IsShowBei flags. Later edits go back to the group.
 * Count edits go through ChangeRows or ChangeColumns and every other widget goes through Change,
 * and each path refreshes the total label. Edits are ignored until half a second after binding, so
 * values written while the widgets are filled do not come back as changes.
 */
using UnityEngine;


public class Panel_Chair : PanelBase
{
    TweenPosition container_bgTween;

    ChairELE target;
    ChairELEGroup chairGroup;

    UILabel nameLabel;
    UIScrollView sv;
    InputLabel total;
    InputLabel rowsCount;
    InputLabel columnsCount;
    InputLabel rowsSpace;
    InputLabel columnsSpace;
    InputLabel rowCount;
    InputLabel columnCount;
    InputLabel positionZ;
    InputLabel positionX;
    InputLabel rotation;
    InputLabel rowSpace;
    InputLabel columnSpace;
    ColorPicker colorType;
    ColorPicker colorType2;
    UIToggle isShowSiDai;
    UIToggle isShowBei;

    /// <summary>
    /// These are the matrix entries the target chair belongs to; UpdateInfo takes them from the
    /// target, and each edit passes them to the group.
    /// </summary>
    ChairMatrixData row;
    ChairMatrixData column;

    /// <summary>
    /// Gate for all change handlers: it is false while the widgets are being filled, and
    /// SetUpdateChair sets it true through a delayed Invoke.
    /// </summary>
    bool canUpdateInfo;

    #region 初始化游戏前数据
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Chair;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    #endregion
    #region 初始化皮肤前数据
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Chair");//设置皮肤
    }
    #endregion
    #region 初始化(transform)
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sceneArgs">场景参数</param>
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }
    /// <summary>
    /// 初始化物体数据
    /// </summary>
    void InitData()
    {
        FindObj();
        Bind();
    }
    #endregion
    /// <summary>
    /// 绑定数据
    /// </summary>
    private void Bind()
    {
        // The order matters. The gate is closed before UpdateInfo writes the widget values, so
        // listeners fired by those writes return early. CancelInvoke drops any reopen still
        // pending from an earlier bind before a new 0.5 second one is scheduled.
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        Invoke("SetUpdateChair", 0.5f);

        sv.ResetPosition();
    }
    void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        total = sv.transform.Find("Total").GetComponent<InputLabel>();
        rowsCount = sv.transform.Find("RowsCount").GetComponent<InputLabel>();
        // The two count fields get their own handlers, because changing a count can remove the row
        // or column this chair belongs to.
        rowsCount.OnValueChangeEvent.AddListener(ChangeRows);
        columnsCount = sv.transform.Find("ColumnsCount").GetComponent<InputLabel>();
        columnsCount.OnValueChangeEvent.AddListener(ChangeColumns);
        rowsSpace = sv.transform.Find("RowsSpace").GetComponent<InputLabel>();
        rowsSpace.OnValueChangeEvent.AddListener(Change);
        columnsSpace = sv.transform.Find("ColumnsSpace").GetComponent<InputLabel>();
        columnsSpace.OnValueChangeEvent.AddListener(Change);
        rowCount = sv.transform.Find("RowCount").GetComponent<InputLabel>();
        rowCount.OnValueChangeEvent.AddListener(Change);
        columnCount = sv.transform.Find("ColumnCount").GetComponent<InputLabel>();
        columnCount.OnValueChangeEvent.AddListener(Change);
        positionZ = sv.transform.Find("PositionZ").GetComponent<InputLabel>();
        positionZ.OnValueChangeEvent.AddListener(Change);
        positionX = sv.transform.Find("PositionX").GetComponent<InputLabel>();
        positionX.OnValueChangeEvent.AddListener(Change);
        rotation = sv.transform.Find("Rotation").GetComponent<InputLabel>();
        rotation.OnValueChangeEvent.AddListener(Change);
        rowSpace = sv.transform.Find("RowSpace").GetComponent<InputLabel>();
        rowSpace.OnValueChangeEvent.AddListener(Change);
        columnSpace = sv.transform.Find("ColumnSpace").GetComponent<InputLabel>();
        columnSpace.OnValueChangeEvent.AddListener(Change);
        colorType = sv.transform.Find("Color Picker").GetComponent<ColorPicker>();
        colorType.OnValueChangeEvent.AddListener(Change);
        colorType2 = sv.transform.Find("Color Picker2").GetComponent<ColorPicker>();
        colorType2.OnValueChangeEvent.AddListener(Change);
        isShowSiDai = sv.transform.Find("IsShowSiDai").GetComponent<UIToggle>();
        // NGUI's EventDelegate finds Change by its method name, so renaming Change breaks these
        // toggle bindings even though the code still compiles.
        EventDelegate ed = new EventDelegate(this, "Change");
        isShowSiDai.onChange.Add(ed);
        isShowBei = sv.transform.Find("IsShowBei").GetComponent<UIToggle>();
        EventDelegate ed2 = new EventDelegate(this, "Change");
        isShowBei.onChange.Add(ed2);
    }
    private void UpdateInfo()
    {
        // _panelArgs[0] must be a ChairELE whose group is a ChairELEGroup; otherwise the as casts
        // give null and the member accesses below throw.
        target = _panelArgs[0] as ChairELE;
        chairGroup = target.group as ChairELEGroup;

        nameLabel.text = "椅子";
        row = target.row;
        column = target.column;
        // Each numeric field gets both its value and its displayed label text, so what is shown
        // matches what Change later reads.
        total.valueLabel.label.text = chairGroup.Total.ToString();
        rowsCount.value = chairGroup.Data.rows.Count;
        rowsCount.valueLabel.label.text = chairGroup.Data.rows.Count.ToString();
        columnsCount.value = chairGroup.Data.columns.Count;
        columnsCount.valueLabel.label.text = chairGroup.Data.columns.Count.ToString();
        rowsSpace.value = row.space;
        rowsSpace.valueLabel.label.text = row.space.ToString();
        columnsSpace.value = column.space;
        columnsSpace.valueLabel.label.text = column.space.ToString();
        rowCount.value = row.count;
        rowCount.valueLabel.label.text = row.count.ToString();
        columnCount.value = column.count;
        columnCount.valueLabel.label.text = column.count.ToString();
        positionZ.value = chairGroup.Data.posZ;
        positionZ.valueLabel.label.text = chairGroup.Data.posZ.ToString();
        positionX.value = chairGroup.Data.posX;
        positionX.valueLabel.label.text = chairGroup.Data.posX.ToString();
        rotation.value = chairGroup.Data.rotationY;
        rotation.valueLabel.label.text = chairGroup.Data.rotationY.ToString();
        rowSpace.value = chairGroup.Data.rowSpace;
        rowSpace.valueLabel.label.text = chairGroup.Data.rowSpace.ToString();
        columnSpace.value = chairGroup.Data.columnSpace;
        columnSpace.valueLabel.label.text = chairGroup.Data.columnSpace.ToString();
        // With isWorking false, Change falls back to the group's stored colour instead of the
        // picker value until the picker is used.
        colorType.isWorking = false;
        colorType.SetColor(chairGroup.Data.color);
        colorType2.isWorking = false;
        colorType2.SetColor(chairGroup.Data.colorJie);
        isShowSiDai.value = chairGroup.Data.isShowSiDai;
        isShowBei.value = chairGroup.Data.isShowBei;
    }
    public void ChangeRows()
    {
        if (!canUpdateInfo)
            return;
        // If the group hands back the same row this panel was editing, the panel closes; either
        // way the total label is refreshed.
        if (chairGroup.ChangeRows(row, (int)rowsCount.value) == row)
        {
            Close();
        }
        total.valueLabel.label.text = chairGroup.Total.ToString();
    }
    public void ChangeColumns()
    {
        if (!canUpdateInfo)
            return;
        // Same rule for columns: the panel closes when the returned column is the one being
        // edited.
        if (chairGroup.ChangeColumns(column, (int)columnsCount.value) == column)
        {
            Close();
        }
        total.valueLabel.label.text = chairGroup.Total.ToString();
    }
    /// <summary>
    /// Called by name through Invoke from Bind, half a second after the widgets are filled.
    /// </summary>
    private void SetUpdateChair()
    {
        canUpdateInfo = true;
    }
    void Change()
    {
        if (!canUpdateInfo) return;
        // Example: if the first picker has not been touched, isWorking is false and colora is the
        // stored color. An unrelated edit such as rotation then leaves the colour as it was.
        Color colora = colorType.isWorking ? colorType.value : chairGroup.Data.color;
        Color colorb = colorType2.isWorking ? colorType2.value : chairGroup.Data.colorJie;
        // All current widget values go in one call, so a single edit rewrites the whole layout
        // from the form; only the two counts are cast to int.
        chairGroup.Change(target, row, column, (int)rowCount.value, (int)columnCount.value, rowSpace.value, columnSpace.value, positionX.value, positionZ.value, colora, colorb, rowsSpace.value, columnsSpace.value, isShowSiDai.value, rotation.value, isShowBei.value);
        total.valueLabel.label.text = chairGroup.Total.ToString();
    }
}
