/*
 * Writes the price quote to a workbook under the data path, starting from the template in
 * streaming assets. Each mapped item gets a unit price and a count in its two cells on the 报价
 * sheet. The values come from Price.itemDataDict when that item has a positive total; otherwise
 * the list price comes from Price.UnitPrice with a count of 0.
 */
using System.Collections.Generic;
using OfficeOpenXml;
using System.IO;


using Frameworks.Tool;
using UnityEngine;



public class ExcelTool {

    private static string TEMPLATE= Application.streamingAssetsPath + "/data/000/"+ "template.xlsx";
    /// <summary>
    /// Maps an item id to its two target cells: the unit price cell first, the count cell second.
    /// </summary>
    private static Dictionary<int, string[]> ITEM_CELL = new Dictionary<int, string[]>()
    {
        { 4, new string[] { "D5",  "F5"  } },
        { 7, new string[] { "D10", "F10" } },
        { 8, new string[] { "D11", "F11" } },
        { 11,new string[] { "D23", "F23" } },
        { 17,new string[] { "D24", "F24" } },
        { 12,new string[] { "D25", "F25" } },
        { 2, new string[] { "D31", "F31" } },
        { 1, new string[] { "D47", "F47" } },
        { 9, new string[] { "D48", "F48" } },
        { 22,new string[] { "D49", "F49" } }
    };

  

    public static void ExportPrice()
    {
        Dictionary<int, ElementPriceItemData> element = Price.itemDataDict;
        string dataPath = PathTool.GetAbsolutePath("报价单.xlsx", PathTool.PathTypes.DataPath);

        FileInfo newFile = new FileInfo(dataPath);
        Dictionary<int, UnitPriceData> dictionary = Price.UnitPrice;
        // The template's contents are loaded, and Save writes them to newFile, so the template
        // file itself is left unchanged.
        using (ExcelPackage package = new ExcelPackage(newFile,new FileInfo(TEMPLATE)))
        {
            ExcelWorksheet worksheet = package.Workbook.Worksheets["报价"];
            if (worksheet != null)
            {
                foreach (KeyValuePair<int,string[]> kv in ITEM_CELL)
                {
                    if (element.ContainsKey(kv.Key))
                    {
                        ElementPriceItemData epi = element[kv.Key];
                        if(epi.total>0)
                        {
                            worksheet.Cells[kv.Value[0]].Value = epi.unit;
                            worksheet.Cells[kv.Value[1]].Value = epi.count;
                        }
                        else
                        {
                            // Items that are absent or have no positive total still show their
                            // list price, with a count of 0. Price.UnitPrice must hold every
                            // mapped id, or this lookup throws.
                            worksheet.Cells[kv.Value[0]].Value = dictionary[kv.Key].Price;
                            worksheet.Cells[kv.Value[1]].Value = 0;
                        }
                    }
                    else {
                        worksheet.Cells[kv.Value[0]].Value = dictionary[kv.Key].Price;
                        worksheet.Cells[kv.Value[1]].Value = 0;
                    }
                }
            }
            //Save and Close
            try
            {
                package.Save();
            }
            catch (System.Exception)
            {
                Debug.Log("保存价格表失败");
            }
        }
    }
}
