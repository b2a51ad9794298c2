using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 数据管理器: the logged-in user, and the design files: the default design in StreamingAssets and the
/// designs the user saved under persistentDataPath.
/// </summary>
public class DataMgr
{
    const string EXTENSION = ".dsy";
    static DataMgr instance;

    /// <summary>
    /// 当前用户
    /// </summary>
    public static Rabbit.UserInfo CurrentData { get; set; }
    public static bool IsLogin { get; set; }
    /// <summary>
    /// 是否已加载方案
    /// </summary>
    public static bool IsInited { get; private set; }
    /// <summary>
    /// 已保存的方案名
    /// </summary>
    public List<string> dsyNameList = new List<string>();

    public static DataMgr GetInstance
    {
        get { return instance ?? (instance = new DataMgr()); }
    }

    static string DefaultDsyPath
    {
        get { return Application.streamingAssetsPath + "/data/000/default" + EXTENSION; }
    }

    static string DsyPath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + EXTENSION);
    }

    /// <summary>
    /// 列出已保存的方案
    /// </summary>
    public void Init()
    {
        dsyNameList.Clear();
        foreach (string file in Directory.GetFiles(Application.persistentDataPath, "*" + EXTENSION))
        {
            dsyNameList.Add(Path.GetFileNameWithoutExtension(file));
        }
        dsyNameList.Sort();
    }

    /// <summary>
    /// 加载方案: the default design, or the saved one of that name.
    /// </summary>
    public void LoadDsyFile(bool isDefault, string name = "")
    {
        DsyData data = DsyData.Creat(File.ReadAllText(isDefault ? DefaultDsyPath : DsyPath(name)));
        Price.UnitPrice = data.unitPriceData;
        if (Price.itemDataDict != null)
        {
            // the price rows show the loaded units even when the counts stay the same
            foreach (int id in new List<int>(Price.itemDataDict.Keys))
            {
                Price.ModifyPrice(id, Price.UnitPrice[id].Price);
            }
        }
        FileTool.DataDict = data.files ?? new Dictionary<string, byte[]>();
        ElementManager.GroupData = data.groupData;
        IsInited = true;
    }

    /// <summary>
    /// 保存方案
    /// </summary>
    public bool saveProjectToFileName(string name)
    {
        try
        {
            File.WriteAllText(DsyPath(name), new DsyData(Price.UnitPrice, ElementManager.GroupData, FileTool.DataDict).ToString());
            return true;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
            return false;
        }
    }
}
