using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OfficeOpenXml;
using Xunit;

/// <summary>The price list (Panel_Price), a unit price changed in Panel_ModifyPrice, and the exported price sheet.</summary>
public class PriceTests
{
    /// <summary>The output cut after each TotalLabel line: the price list of one `show` each.</summary>
    static string[] Shows(string output)
    {
        return Regex.Split(output, @"(?<=TotalLabel \[label\] \d+)(?!\d)");
    }

    static int Total(string show)
    {
        return int.Parse(Regex.Match(show, @"TotalLabel \[label\] (\d+)").Groups[1].Value);
    }

    /// <summary>Unit, count and total of the visible row with that name, or null.</summary>
    static int[] Row(string show, string name)
    {
        Match row = Regex.Match(show, @"(\S+)/ItemName \[label\] " + Regex.Escape(name) + "\n");
        if (!row.Success) return null;
        return new[] { "ItemUnit", "ItemNum", "ItemTotal" }
            .Select(label => int.Parse(Regex.Match(show, Regex.Escape(row.Groups[1].Value + "/" + label) + @" \[label\] (\d+)").Groups[1].Value))
            .ToArray();
    }

    [Fact]
    public void RowsAndTotalFollowTheDesignAndTheUnitPricesAndTheSheetHoldsThem()
    {
        string sheet = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "报价单.xlsx");
        File.Delete(sheet);
        string output = HostRun.RunDesign("show\n"
            + "click SoundHud[1]\nwait 1\nshow\n"
            + "click PriceItem(Clone)[2]\nwait 1\nshow\ntype PriceInputLabel 100\nclick Btn_Modify\nwait 1\nshow\n"
            + "click Btn_ExportPrice\nclick Btn_Total\nshow\n"
            + "click Btn_Total\nclick PriceItem(Clone)[2]\nwait 1\ntype PriceInputLabel 1OO\nclick Btn_Modify\nwait 1\nshow").Replace("\r", "");
        string[] shows = Shows(output);

        // The default design: two speaker stacks at 300, the truss 264 units at 80.
        Assert.Equal(new[] { 300, 2, 600 }, Row(shows[0], "音响"));
        Assert.Equal(new[] { 80, 264, 21120 }, Row(shows[0], "灯架"));
        // The sound HUD hides the speakers: their row goes and the total drops by their price.
        Assert.Null(Row(shows[1], "音响"));
        Assert.Equal(Total(shows[0]) - 600, Total(shows[1]));
        // A truss row opens the unit price dialog; 100 instead of 80 adds 264 * 20.
        Assert.Contains("Panel_ModifyPrice/bgSprite/NameLabel [label] 灯架", output);
        Assert.Contains("Panel_ModifyPrice/bgSprite/PriceInputLabel [input] 80", output);
        Assert.Equal(new[] { 100, 264, 26400 }, Row(shows[3], "灯架"));
        Assert.Equal(Total(shows[1]) + 264 * 20, Total(shows[3]));
        // Btn_Total folds the list away and keeps the total.
        Assert.DoesNotContain("ItemName", shows[4]);
        Assert.Equal(Total(shows[3]), Total(shows[4]));
        // A price that isn't a whole number changes nothing; the dialog closes.
        Assert.Equal(new[] { 100, 264, 26400 }, Row(shows[5], "灯架"));
        Assert.DoesNotContain("Panel_ModifyPrice", shows[5]);

        // The sheet: unit in D, count in F; an item not in the design gets its list price and 0.
        using (var package = new ExcelPackage(new FileInfo(sheet)))
        {
            ExcelWorksheet prices = package.Workbook.Worksheets["报价"];
            Func<string, int> cell = address => Convert.ToInt32(prices.Cells[address].Value);
            Assert.Equal("灯架", prices.Cells["B31"].Value);
            Assert.Equal(new[] { 100, 264 }, new[] { cell("D31"), cell("F31") });
            Assert.Equal(new[] { 300, 0 }, new[] { cell("D10"), cell("F10") });
            Assert.Equal(new[] { 500, 44 }, new[] { cell("D5"), cell("F5") });
            Assert.Equal(new[] { 100, 80 }, new[] { cell("D47"), cell("F47") });
            Assert.Equal(new[] { 800, 1 }, new[] { cell("D49"), cell("F49") });
        }
    }
}
