/*
 * Holds one versioned package of unit prices keyed by int, element groups and named binary files,
 * and converts it to and from JSON with Json.NET. The constructor that takes data stamps the
 * current VERSION, while the empty one is left for the deserializer, so a loaded object keeps
 * whatever version its JSON held. ToString writes type names for every object, so group subclasses
 * are recorded by their concrete type.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大屏元素数据
/// </summary>
[Serializable]
public class DsyData
{
    /// <summary>
    /// 版本号
    /// </summary>
    public const string VERSION = "2.0.0";
    /// <summary>
    /// 版本号
    /// </summary>
    public string version;
    /// <summary>
    /// 构件单位数据
    /// </summary>
    public Dictionary<int, UnitPriceData> unitPriceData;
    /// <summary>
    /// 元素组数据列表
    /// </summary>
    public List<ElementGroupData> groupData;
    /// <summary>
    /// 文件列表
    /// </summary>
    public Dictionary<string, byte[]> files;

    public DsyData()
    {
    }
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="unitPriceData">构件单位数据</param>
    /// <param name="groupData">元素组数据列表</param>
    /// <param name="files">文件列表</param>
    public DsyData(Dictionary<int, UnitPriceData> unitPriceData, List<ElementGroupData> groupData, Dictionary<string, byte[]> files)
    {
        this.unitPriceData = unitPriceData;
        this.groupData = groupData;
        this.files = files;
        // Only this constructor sets version; an object built empty has version null until JSON
        // fills it.
        version = VERSION;
    }

    public static DsyData Creat(string dataStr)
    {
        // Reads the type names that ToString writes, so each group comes back as its own class.
        JsonSerializerSettings jsonSe = new JsonSerializerSettings();
        jsonSe.TypeNameHandling = TypeNameHandling.All;
        return JsonConvert.DeserializeObject<DsyData>(dataStr, jsonSe);
    }

    public override string ToString()
    {

        JsonSerializerSettings jsonSe = new JsonSerializerSettings();

        // TypeNameHandling.All adds a "$type" entry to every object and collection, including the
        // byte-array files, which Json.NET writes as base64 strings.
        jsonSe.TypeNameHandling = TypeNameHandling.All;

        return JsonConvert.SerializeObject(this, Formatting.Indented, jsonSe);
    }
}

/// <summary>
/// 背景元素组数据
/// </summary>
public class BackgroundELEGroupData : ElementGroupData
{
    /// <summary>
    /// 是否显示背景
    /// </summary>
    public bool isShowBackground;
    /// <summary>
    /// 背景图片列表
    /// </summary>
    public List<BackgroundELEData> childDatas;

    /// <summary>
    /// Derives from ElementGroupData so that background groups can sit in DsyData.groupData next to
    /// other kinds of group.
    /// </summary>
    public BackgroundELEGroupData() : base()
    {

    }
}
