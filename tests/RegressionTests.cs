using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Faults that once gave wrong results, through the host where a user can reach them.</summary>
public class RegressionTests
{
    /// <summary>The LED row of the price list counts the LED rows: the main group's 8 and 2 × 3, the side group's
    /// 3 and the front group's (LightLed2's) 6, at 150 each.</summary>
    [Fact]
    public void TheLedPriceCountsTheFrontLedRows()
    {
        string output = HostRun.RunDesign("show");
        Match row = Regex.Match(output, @"(PriceItem\(Clone\)\[\d+\])/ItemName \[label\] Led灯");
        Assert.True(row.Success, output);
        Assert.Contains(row.Groups[1].Value + "/ItemNum [label] 23", output);
        Assert.Contains(row.Groups[1].Value + "/ItemTotal [label] 3450", output);
    }

    /// <summary>The eleventh pair of side LED rows (Left10, Right10): a change of its left row reaches its own
    /// right row, not the second pair's (Right1).</summary>
    [Fact]
    public void AnEditOfTheEleventhPairChangesThatPair()
    {
        string copy = "tap LightLed/Left/Left0/LightLed(Clone)[1]\nwait 1\nclick Panel_LightLed/ContainerBottom/Scroll View/Count/AddR\nwait 1\n";
        string output = HostRun.RunDesign(string.Concat(Enumerable.Repeat(copy, 10)) +
            "tap LightLed/Left/Left10/LightLed(Clone)[1]\nwait 1\n" +
            "type Panel_LightLed/ContainerBottom/Scroll View/Grid/Num 5\nwait 1\n" +
            "tree 3DScenes/3DScene/3DScene/LightLed/Left\ntree 3DScenes/3DScene/3DScene/LightLed/Right");
        Assert.Equal(5, Lamps(output, "Left10"));
        Assert.Equal(5, Lamps(output, "Right10"));
        Assert.Equal(3, Lamps(output, "Right1"));
    }

    /// <summary>The lamps printed under a row's container in a tree.</summary>
    static int Lamps(string output, string row)
    {
        string[] lines = output.Split('\n');
        int start = Array.FindIndex(lines, l => l.StartsWith("  " + row + " ("));
        Assert.True(start >= 0, output);
        return lines.Skip(start + 1).TakeWhile(l => l.StartsWith("    ")).Count();
    }
}

/// <summary>The one scene of this test process, built in-process through the host's SceneBuilder with the default
/// design loaded (as after a login), for what no host command reaches. The app keeps static state (managers, each
/// group's current), so a test process can hold only one scene: every in-process test that needs the scene belongs
/// to the collection "In-process scene" and shares this fixture. The collection runs alone (no parallel
/// collections), as it sets this process's data folder; it does not go through the device trial, whose runs
/// TrialTests uses up in this process. The other tests run the host as separate processes.</summary>
public class InProcessScene
{
    readonly StringWriter output = new StringWriter();
    readonly Host.Commands commands;

    public InProcessScene()
    {
        Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, HostRun.NewDataDir());
        Host.SceneBuilder.Build("Scene_Main");
        DataMgr.GetInstance.LoadDsyFile(true);
        commands = new Host.Commands(output);
        Run("wait 1");
    }

    /// <summary>Runs host commands; what they printed (errors included).</summary>
    public string Run(string lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines.Split('\n')) commands.Run(line);
        return output.ToString();
    }
}

[CollectionDefinition("In-process scene", DisableParallelization = true)]
public class InProcessSceneCollection : ICollectionFixture<InProcessScene> { }

[Collection("In-process scene")]
public class InProcessRegressionTests
{
    readonly InProcessScene scene;
    public InProcessRegressionTests(InProcessScene scene) { this.scene = scene; }

    /// <summary>Selecting another element sends the one selected before its unselect event (its group's
    /// ChildUnselect), not "selected" again.</summary>
    [Fact]
    public void SelectingAnotherElementUnselectsThePreviousOne()
    {
        ElementBase first = Host.Commands.Find("LightLed/Left/Left0/LightLed(Clone)[1]").GetComponent<ElementBase>();
        int selected = 0, unselected = 0;
        first.OnSelectedEvent += e => selected++;
        first.OnUnselectEvent += e => unselected++;
        Assert.Equal("", scene.Run("tap LightLed/Left/Left0/LightLed(Clone)[1]\ntap LightLed2/Middle/Middle/LightLed2(Clone)[1]"));
        Assert.Equal(1, selected);
        Assert.Equal(1, unselected);
    }

    /// <summary>A beam light's colour and intensity reach its cone (LightPart/Beam), the lamp's own renderer the colour.</summary>
    [Fact]
    public void TheBeamsColourAndIntensityReachTheCone()
    {
        string p = "Panel_LightBeam3/ContainerBottom/Scroll View/";
        Assert.Equal("", scene.Run("tap LightBeam3/Middle/Middle/LightBeam3(Clone)[1]\nwait 1\ntype " + p + "Color Picker #00FF00\n" +
            "type " + p + "Grid/Intension 100\nwait 1\nkey Escape"));
        GameObject lamp = Host.Commands.Find("LightBeam3/Middle/Middle/LightBeam3(Clone)[1]");
        Assert.Equal(new Color32(0, 255, 0, 100), (Color32)lamp.transform.Find("LightPart/Beam").GetComponent<MeshRenderer>().material.color);
        Assert.Equal(new Color32(0, 255, 0, 255), (Color32)lamp.GetComponent<MeshRenderer>().material.color);
    }

    /// <summary>Panel_Beam's beams switch (nothing in the app opens the panel) turns the beams of the four beam
    /// groups, the main group's among them, as Panel_Toggle's GS does.</summary>
    [Fact]
    public void PanelBeamSwitchesTheBeamsOfTheFourGroups()
    {
        string[] groups = { "LightBeam", "LightBeam1", "LightBeam2", "LightBeam3" };
        Func<string, bool[]> beams = g => GameObject.Find("3DScenes/3DScene/3DScene/" + g).GetComponentsInChildren<Lightbeam>()
            .Select(b => b.GetComponent<MeshRenderer>().enabled).ToArray();
        bool[][] before = groups.Select(beams).ToArray();
        new GameObject("Panel_Beam").AddComponent<Panel_Beam>().OnClickGSBtn();
        for (int i = 0; i < groups.Length; i++)
        {
            Assert.NotEmpty(before[i]);
            Assert.Equal(before[i].Select(on => !on), beams(groups[i]));
        }
    }
}
