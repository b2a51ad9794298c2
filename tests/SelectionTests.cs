using System.IO;
using System.Linq;
using Xunit;
using static ElementPanelTests;
using static HostRun;

/// <summary>Selecting elements, the HUD labels and the top bar's FZ and GS switches, and the image pick of the six panels
/// that offer one.</summary>
public class SelectionTests
{
    [Fact]
    public void TappingAnotherElementSwapsThePanelAndEscapeClosesIt()
    {
        string output = RunDesign("tap Screen(Clone)\nshow\n" +
            // An edit within 0.5 s of opening is ignored.
            "type Panel_Screen" + Sv + "TransformContainer/PosX 3\nwait 1\ntree " + Scene + "Screen\n" +
            "tap Stage(Clone)[2]\nwait 1\nshow\ntree UI Root/Panel\nkey Escape\nwait 1\ntree UI Root/Panel");
        Assert.Contains("Panel_Screen/ContainerBottom/NameLabel [label] 主屏", output);
        Assert.Contains("    Screen(Clone) (0, 0.5, 2)", Tree(output, "Screen"));
        string[] panels = Trees(output, "Panel");
        // The T-stage's panel shows that element; the screen's panel is gone.
        Assert.Contains("Panel_Stage/ContainerBottom/NameLabel [label] T台", output);
        Assert.Contains("  Panel_Stage (", panels[0]);
        Assert.DoesNotContain("  Panel_Screen (", panels[0]);
        Assert.DoesNotContain("  Panel_Stage (", panels[1]);
        Assert.Contains("  Panel_Price (", panels[1]);
    }

    [Fact]
    public void AHudLabelHidesAndShowsItsPart()
    {
        string output = RunDesign("click ScreenHud\nwait 1\ntree " + Scene + "Screen\nclick ScreenHud\nwait 1\ntree " + Scene + "Screen\n" +
            "click StageHud[1]\nwait 1\ntree " + Scene + "Stage\ntree " + Scene + "StepF\ntree " + Scene + "Logo");
        string[] screens = Trees(output, "Screen");
        Assert.Equal("Screen (0, 0, 0) scale(1, 1, 1)", screens[0]);
        Assert.Contains("    Screen(Clone) (0, 0.5, 2)", screens[1]);
        // Hiding the main stage leaves the T-stage and takes the steps and the ramp with it.
        Assert.Equal(1, Count(Tree(output, "Stage"), "Stage(Clone)"));
        Assert.Contains("    Stage(Clone) (0, 0, -6)", Tree(output, "Stage"));
        Assert.Equal("StepF (0, 0, 0) scale(1, 1, 1)", Tree(output, "StepF"));
        Assert.Equal("Logo (0, 0, 0) scale(1, 1, 1)", Tree(output, "Logo"));
    }

    [Fact]
    public void FzHidesAndShowsEveryHudLabelAndGsRunsOverTheFourBeamGroups()
    {
        string output = RunDesign("tree " + Scene + "LightBeam\nclick ToggleWidget/FZ\nwait 1\nshow\n" +
            "click ToggleWidget/FZ\nwait 1\nshow\nclick ToggleWidget/GS\nwait 1\ntree " + Scene + "LightBeam");
        // The first show (FZ off) lists no HUD label; the second (FZ on again) lists them all after it.
        int firstShow = output.IndexOf("ToggleWidget/Countdown [label]");
        Assert.Equal(1, Count(output, "UI Root/HudContainer/ScreenHud [label] 主屏"));
        Assert.True(output.IndexOf("UI Root/HudContainer/") > firstShow, output);
        Assert.Contains("UI Root/HudContainer/FontHud [label] 字", output);
        // GS switches the beams' renderers, which the host doesn't print: it leaves every lamp in place and raises
        // no error in any of the four groups.
        string[] beams = Trees(output, "LightBeam");
        Assert.Equal(beams[0], beams[1]);
        Assert.DoesNotContain("rror", output);
    }

    [Fact]
    public void TheImagePickReachesEachPanelThatOffersIt()
    {
        string dir = HostRun.NewDataDir();
        string image = Path.Combine(dir, "red.png");
        // A 1x1 red PNG.
        File.WriteAllBytes(image, System.Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
        string[] elements = { "Screen(Clone)", "SideScreen/Left/SideScreen(Clone)", "Human(Clone)", "Floor(Clone)", "Background(Clone)", "Logo(Clone)" };
        string commands = string.Concat(elements.Select(e => "tap " + e + "\nwait 1\npick " + image + "\nclick FileDialog\nwait 1\n"));
        string output = RunDesign(commands + "click Btn_OpenList\nwait 1\nclick Btn_SaveProject\nwait 1\ntype DsyName_Input picked\nclick Btn_Save", dir);
        // Each click went to the device, whose answer (a copy in the data folder) came back to the panel and its group
        // without an error: the saved design names each copy as an element's map and carries its bytes.
        string[] copies = Directory.GetFiles(dir, "pick_*.png");
        Assert.Equal(elements.Length, copies.Length);
        Assert.DoesNotContain("rror", output);
        var design = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(dir, "picked.dsy")));
        foreach (string copy in copies)
        {
            string path = copy.Replace('\\', '/');
            Assert.Contains("\"MapPath\": \"" + path + "\"", design.ToString());
            Assert.Equal(File.ReadAllBytes(copy), System.Convert.FromBase64String((string)design["files"][path]["$value"]));
        }
        Assert.DoesNotContain("cancelled", output);
    }
}
