using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Saving a design under a name (Panel_SaveDsy) and opening it again (Panel_SelectDsy).</summary>
public class DesignFileTests
{
    const string Scene = "3DScenes/3DScene/3DScene";

    [Fact]
    public void ADesignSavedChangedAndOpenedAgainComesBackAsSaved()
    {
        string dir = HostRun.NewDataDir();
        string output = HostRun.RunDesign("click chairHud[1]\nwait 1\n"
            + "click Btn_OpenList\nwait 1\nclick Btn_SaveProject\nwait 1\nclick Btn_Save\nshow\n"
            + "type DsyName_Input 方案一\nclick Btn_Save\nshow\nwait 1\ntree " + Scene + "\n"
            // the change: the chairs back (they have no price), and the truss at 100 instead of 80
            + "click chairHud[1]\nclick PriceItem(Clone)[2]\nwait 1\ntype PriceInputLabel 100\nclick Btn_Modify\nwait 1\nshow\n"
            + "click Btn_OpenProject\nwait 1\nshow\nclick DsyItem(Clone)\nwait 1\ntree " + Scene + "\nshow", dir).Replace("\r", "");

        // No name: a tip, nothing written, the dialog stays.
        Assert.Contains("Tip(Clone) [label] 文件名不能为空!", output);
        Assert.Contains("Panel_SaveDsy/DsyName_Input [input] \n", output.Substring(0, output.IndexOf("保存成功!")));
        Assert.Equal(new[] { Path.Combine(dir, "方案一.dsy") }, Directory.GetFiles(dir, "*.dsy"));

        MatchCollection totals = Regex.Matches(output, @"TotalLabel \[label\] (\d+)");
        Assert.Equal(5, totals.Count);
        Assert.NotEqual(totals[1].Groups[1].Value, totals[2].Groups[1].Value);
        Assert.Contains("Grid/DsyItem(Clone)/DsyName [label] 方案一", output);
        // Opened: the scene, the unit price and the total as saved.
        string[] trees = Regex.Split(output, "(?m)^3DScene ");
        Assert.Equal(3, trees.Length);
        Assert.Equal(Tree(trees[1]), Tree(trees[2]));
        Assert.Equal(totals[1].Groups[1].Value, totals[4].Groups[1].Value);
        Assert.Contains("PriceItem(Clone)[2]/ItemName [label] 灯架\n", trees[2]);
        Assert.Contains("PriceItem(Clone)[2]/ItemUnit [label] 80\n", trees[2]);
    }

    /// <summary>Each part hidden by its HUD label, saved, opened and shown again comes back once: the groups rebuild
    /// hidden elements and their HUD labels without leaving the old ones.</summary>
    [Fact]
    public void HiddenPartsSavedOpenedAndShownAgainComeBackOnce()
    {
        string[] huds = { "chairHud[1]", "LogHud", "BgHud", "ScreenHud", "SideScreenHud[1]", "FloorHud", "FontHud", "HumanHud",
            "SoundHud[1]", "FanSongHud[1]", "StepFHud[1]", "StepSHud[1]", "BeamHud[1]", "Beam1Hud[1]", "Beam2Hud", "Beam3Hud[1]",
            "FaceHud", "Face1Hud[1]", "LedHud[1]", "Led1Hud[1]", "Led2Hud", "LightFrameSHud[1]" };
        string clicks = string.Concat(huds.Select(h => "click " + h + "\nwait 0.1\n"));
        string output = HostRun.RunDesign("tree " + Scene + "\nshow\n" + clicks
            + "click Btn_OpenList\nwait 1\nclick Btn_SaveProject\nwait 1\ntype DsyName_Input 方案二\nclick Btn_Save\nwait 1\n"
            + "click Btn_OpenProject\nwait 1\nclick DsyItem(Clone)\nwait 1\n" + clicks + "tree " + Scene + "\nshow").Replace("\r", "");
        Assert.DoesNotContain("error:", output);
        Assert.DoesNotContain("Exception:", output);
        string[] trees = Regex.Split(output, "(?m)^3DScene ");
        Assert.Equal(Tree(trees[1]), Tree(trees[2]));
        Assert.Equal(HostRun.Count(trees[1], "HudContainer/"), HostRun.Count(trees[2], "HudContainer/"));
    }

    /// <summary>The tree lines (indented) at the start of a chunk.</summary>
    static string Tree(string chunk)
    {
        return Regex.Match(chunk, @"^[^\n]*\n(  [^\n]*\n)*").Value;
    }
}
