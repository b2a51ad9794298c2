/*
 * Caches file bytes per path with a reference count. Open reads a file once and bumps its count,
 * and Delete drops one count. Reading DataDict purges cached bytes whose count has gone, so memory
 * is only freed on that read.
 */
using Frameworks.Tool;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class FileTool
{
    /// <summary>
    /// Bytes are keyed by the path string exactly as it was passed to Open.
    /// </summary>
    static private Dictionary<string, byte[]> dataDict = new Dictionary<string, byte[]>();
    /// <summary>
    /// Counts open references per path. An entry is removed once it falls to zero, and that absence
    /// is what DataDict checks.
    /// </summary>
    static private Dictionary<string, int> countDict = new Dictionary<string, int>();

    

    /// <summary>
    /// 数据字典(此字典数据会根据引用计数自动清除内存)
    /// </summary>
    static public Dictionary<string, byte[]> DataDict
    {
        get
        {
            // 释放字典中无用数据
            foreach (string key in new List<string>(dataDict.Keys))
            {
                if (!countDict.ContainsKey(key))
                {
                    dataDict.Remove(key);
                    continue;
                }
            }          

            return dataDict;
        }
        set { dataDict = value; }
    }

    /// <summary>
    /// 读取本地指定文件
    /// </summary>
    static public byte[] Open(string path)
    {
        byte[] data = null;

        // A cached path is served from memory even if the file has since changed on disk.
        if (dataDict.ContainsKey(path))
        {
            data = dataDict[path];            
        }
        else if (File.Exists(path))
        {
            data = File.ReadAllBytes(path);
            // 添加至字典 
            dataDict.Add(path, data);
        }

        // 自增一次数量        
        Increase(path);

        // Null when the path is neither cached nor on disk.
        return data;
    }

    /// <summary>
    /// 删除指定文件引用
    /// </summary>
    static public void Delete(string path)
    {
        Decrease(path);
    }

    /// <summary>
    /// 增加数量
    /// </summary>
    static void Increase(string path)
    {
        if (!countDict.ContainsKey(path))
        {
            countDict.Add(path, 0);
        }

        countDict[path] += 1;
    }

    /// <summary>
    /// 减少数量
    /// </summary>
    static void Decrease(string path)
    {
        if (!countDict.ContainsKey(path))
        {
            return;
        }

        countDict[path] -= 1;

        // Example: two Opens give a count of 2, and two Deletes bring it to 0 and remove the key.
        // Delete on an unknown path does nothing.
        if (countDict[path] <= 0)
        {
            countDict.Remove(path);
        }
    }    
}
