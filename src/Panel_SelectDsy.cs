/*
 * Lists saved design names as clickable items and loads the chosen one. InitData loads the item
 * prefab, clones it once per entry of DataMgr's dsyNameList under the grid, and lets the grid lay
 * the clones out. Each clone's click goes to OnDsyItemClick, which reads the name back from
 * that clone's label.
 */
using UnityEngine;

public class Panel_SelectDsy : PanelBase
{
    private UIGrid grid;
    private GameObject dsyItem;

    private string dsyItemPath = "DsyItem/DsyItem";

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_SelectDsy;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_SelectDsy");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    #region 初始化相关

    private void InitData()
    {
        grid = skin.transform.Find("Bg/Dsy_SV/Grid").GetComponent<UIGrid>();
        dsyItem = ResourceMgr.GetInstance.Load<GameObject>(dsyItemPath, true);

        CreateDsyItem();
    }

    void CreateDsyItem()
    {
        for (int i = 0; i < DataMgr.GetInstance.dsyNameList.Count; i++)
        {
            // Each clone's local transform is reset so the grid alone decides its place. With an
            // empty list no items are made and the grid stays empty.
            GameObject dsyItemClone = GameObject.Instantiate(dsyItem, grid.transform);
            dsyItemClone.transform.localPosition = Vector3.zero;
            dsyItemClone.transform.localEulerAngles = Vector3.zero;
            dsyItemClone.transform.localScale = Vector3.one;
            dsyItemClone.transform.Find("DsyName").GetComponent<UILabel>().text = DataMgr.GetInstance.dsyNameList[i].ToString();
            UIEventListener.Get(dsyItemClone).onClick = OnDsyItemClick;
        }
        // Reposition runs once, after all clones exist, rather than once per item.
        grid.Reposition();
    }
    #endregion

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="target"></param>
    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            case "Btn_Mask":
                Close();
                break;
        }
    }

    public void OnDsyItemClick(GameObject go)
    {
        string nameDsy=go.transform.Find("DsyName").GetComponent<UILabel>().text;
        // The label text is checked against the list again, so an item whose name is no longer
        // listed is ignored and the panel stays open.
        if (DataMgr.GetInstance.dsyNameList.Contains(nameDsy))
        {
            DataMgr.GetInstance.LoadDsyFile(false,nameDsy);
            Close();
        }
    }
}
