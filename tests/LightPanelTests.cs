/*
 * Each host test starts a fresh host on the default design through RunDesign, taps a lamp or truss
 * to open its panel, and types values or clicks count buttons. It then prints the group with
 * `tree`, and Tree and Count search the printed lines for positions and lamp counts.
 * InProcessLightTests drives the shared in-process scene instead and reads Lightbeam components
 * directly. Because that scene outlives each test, that test removes the rows it adds and closes
 * panels with Escape.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static HostRun;

/// <summary>The light panels: a tapped lamp or truss opens its panel, whose controls change the group.
/// Each run starts from the default design; edits count only 0.5 s after a panel opens, hence `wait 1`.</summary>
public class LightPanelTests
{
    /// <summary>
    /// `tree` is given a group's full path built from this prefix; the `tap` commands here name
    /// lamps without it.
    /// </summary>
    const string Scene = "3DScenes/3DScene/3DScene/";

    [Fact]
    public void LightLedNumChangesTheRowAndAddRAddsAMirroredPair()
    {
        string output = RunDesign(
            "tap LightLed/Middle/Middle/LightLed(Clone)[1]\nwait 1\n" +
            "type Panel_LightLed/ContainerBottom/Scroll View/Grid/Num 5\n" +
            "tap LightLed/Left/Left0/LightLed(Clone)[1]\nwait 1\nshow\n" +
            "click Panel_LightLed/ContainerBottom/Scroll View/Count/AddR\nwait 1\n" +
            "tree " + Scene + "LightLed");
        Assert.Contains("Count/Label (4) [label] 向右复制", output);
        string tree = Tree(output, "LightLed");
        // Five lamps centred on the row at a 2.5 spacing stand at x = -5, -2.5, 0, 2.5 and 5; only
        // the first two are matched.
        Assert.Contains("    Middle (0, 0, 0) scale(1, 1, 1)\n      LightLed(Clone) (-5, 0, 0) scale(1, 1, 1)\n      LightLed(Clone) (-2.5, 0, 0)", tree);
        // The copy of the side pair lies ledWidth + 2 further out on both sides.
        Assert.Contains("    Left1 (-10, -1, 0)", tree);
        Assert.Contains("    Right1 (10, -1, 0)", tree);
        // The middle row's 5 lamps plus four side rows of 3 each: Left0 and Right0, and their
        // copies Left1 and Right1.
        Assert.Equal(5 + 3 * 4, Count(tree, "LightLed(Clone)"));
    }

    [Fact]
    public void LightLed1LengthSpreadsBothRowsOfThePair()
    {
        string tree = Tree(RunDesign(
            "tap LightLed1/Right/Right0/LightLed1(Clone)[3]\nwait 1\n" +
            "type Panel_LightLed1/ContainerBottom/Scroll View/Grid/Length 6\nwait 1\n" +
            "tree " + Scene + "LightLed1"), "LightLed1");
        // The lamp was tapped on Right0, yet Left0 must change too. A length of 6 spreads the
        // three lamps from -3 to 3, so they stand 3 apart.
        foreach (string side in new[] { "Left0", "Right0" })
            Assert.Contains("    " + side + " (0, 0, 0) scale(1, 1, 1)\n      LightLed1(Clone) (-3, 0, 0) scale(1, 1, 1)\n" +
                "      LightLed1(Clone) (0, 0, 0) scale(1, 1, 1)\n      LightLed1(Clone) (3, 0, 0)", tree);
    }

    [Fact]
    public void LightLed2AddROnTheMiddleRowCopiesItBehind()
    {
        string output = RunDesign(
            "tap LightLed2/Middle/Middle/LightLed2(Clone)[1]\nwait 1\nshow\n" +
            "click Panel_LightLed2/ContainerBottom/Scroll View/Count/AddR\nwait 1\n" +
            "tree " + Scene + "LightLed2");
        Assert.Contains("Count/Label (4) [label] 向后复制", output);
        string tree = Tree(output, "LightLed2");
        // AddR on the middle row leaves a Middle row at z = 2, and the tree then holds two rows of
        // six lamps.
        Assert.Contains("    Middle (0, 0, 2) scale(1, 1, 1)", tree);
        Assert.Equal(6 * 2, Count(tree, "LightLed2(Clone)"));
    }

    [Fact]
    public void LightFaceNumAndPosXChangeTheRow()
    {
        string tree = Tree(RunDesign(
            "tap LightFace/Middle/Middle/LightFace(Clone)[2]\nwait 1\n" +
            "type Panel_LightFace/ContainerBottom/Scroll View/Grid/Num 6\n" +
            "type Panel_LightFace/ContainerBottom/Scroll View/Grid/PosX 1\nwait 1\n" +
            "tree " + Scene + "LightFace"), "LightFace");
        // PosX 1 moves the row container, not the lamps. Six lamps from -4 to 4 stand 1.6 apart,
        // so the second is at -2.4.
        Assert.Contains("    Middle (1, 0, 0) scale(1, 1, 1) rot(20, 0, 0)\n      LightFace(Clone) (-4, 0, 0) scale(1, 1, 1)\n      LightFace(Clone) (-2.4, 0, 0)", tree);
        Assert.Equal(6, Count(tree, "LightFace(Clone)"));
    }

    [Fact]
    public void LightFace1PosZMovesBothRowsOfThePair()
    {
        string tree = Tree(RunDesign(
            "tap LightFace1/Left/Left0/LightFace1(Clone)[1]\nwait 1\n" +
            "type Panel_LightFace1/ContainerBottom/Scroll View/Grid/PosZ -1\nwait 1\n" +
            "tree " + Scene + "LightFace1"), "LightFace1");
        Assert.Contains("    Left0 (0, 0, -1)", tree);
        Assert.Contains("    Right0 (0, 0, -1)", tree);
    }

    [Fact]
    public void LightBeamSubtractKeepsTheFixedRowWithATipAndDeletesASidePair()
    {
        // The first Subtract targets the middle row and is refused with a tip, which the `show`
        // right after it captures. The second, on a side lamp, removes that side pair.
        string output = RunDesign(
            "tap LightBeam/Middle/Middle/LightBeam(Clone)[1]\nwait 1\n" +
            "click Panel_LightBeam/ContainerBottom/Scroll View/Count/Subtract\nshow\n" +
            "tap LightBeam/Left/Left0/LightBeam(Clone)[2]\nwait 1\n" +
            "click Panel_LightBeam/ContainerBottom/Scroll View/Count/Subtract\nwait 1\n" +
            "tree " + Scene + "LightBeam\ntree UI Root/Panel");
        Assert.Contains("[label] 不能删除该Beam灯", output);
        string tree = Tree(output, "LightBeam");
        Assert.Equal(6, Count(tree, "LightBeam(Clone)"));
        Assert.Contains("    Middle (0, 0, 0) scale(1, 1, 1)\n      LightBeam(Clone)", tree);
        // The last tree printed for Panel comes from `tree UI Root/Panel`, taken after the delete,
        // so the panel must be gone by then.
        Assert.DoesNotContain("Panel_LightBeam", Tree(output, "Panel"));
    }

    [Fact]
    public void LightBeam1NumAndPosYChangeBothRowsOfThePair()
    {
        string tree = Tree(RunDesign(
            "tap LightBeam1/Right/Right0/LightBeam1(Clone)[2]\nwait 1\n" +
            "type Panel_LightBeam1/ContainerBottom/Scroll View/Grid/Num 5\n" +
            "type Panel_LightBeam1/ContainerBottom/Scroll View/Grid/PosY 1\nwait 1\n" +
            "tree " + Scene + "LightBeam1"), "LightBeam1");
        // Num and PosY typed on Right0 apply to both rows: each ends at y = 1 with five lamps, ten
        // in all.
        Assert.Contains("    Left0 (0, 1, 0)", tree);
        Assert.Contains("    Right0 (0, 1, 0)", tree);
        Assert.Equal(5 * 2, Count(tree, "LightBeam1(Clone)"));
    }

    [Fact]
    public void LightBeam2ColourIsKeptByTheCopyBelow()
    {
        // Red is set before AddD so that the copy row below can be checked. Tapping a lamp in
        // Middle[2] and printing its panel shows whether the copy kept PosY -2 and the colour.
        string output = RunDesign(
            "tap LightBeam2/Middle/Middle/LightBeam2(Clone)[1]\nwait 1\n" +
            "type Panel_LightBeam2/ContainerBottom/Scroll View/Color Picker #FF0000\n" +
            "click Panel_LightBeam2/ContainerBottom/Scroll View/Count/AddD\nwait 1\n" +
            "tree " + Scene + "LightBeam2\n" +
            "tap LightBeam2/Middle/Middle[2]/LightBeam2(Clone)[1]\nwait 1\nshow");
        Assert.Contains("    Middle (0, -2, 0) scale(1, 1, 1)", Tree(output, "LightBeam2"));
        Assert.Contains("Panel_LightBeam2/ContainerBottom/Scroll View/Grid/PosY [input] -2", output);
        Assert.Contains("Panel_LightBeam2/ContainerBottom/Scroll View/Color Picker [input] #FF0000", output);
    }

    [Fact]
    public void LightBeam3LengthSpreadsTheRow()
    {
        string tree = Tree(RunDesign(
            "tap LightBeam3/Middle/Middle/LightBeam3(Clone)[4]\nwait 1\n" +
            "type Panel_LightBeam3/ContainerBottom/Scroll View/Grid/Length 12\nwait 1\n" +
            "tree " + Scene + "LightBeam3"), "LightBeam3");
        // Length 12 spreads the four lamps evenly from -6 to 6, 4 apart.
        foreach (string x in new[] { "-6", "-2", "2", "6" })
            Assert.Contains("      LightBeam3(Clone) (" + x + ", 0, 0)", tree);
    }

    [Fact]
    public void LightFrameTransformResizesTheTrussAndTheLightsFollow()
    {
        string output = RunDesign(
            "tap LightFrame/Middle/Up/LightFrame(Clone)\nwait 1\n" +
            "type Panel_LightFrame/ContainerBottom/Scroll View/TransformContainer/ScaX 20\n" +
            "type Panel_LightFrame/ContainerBottom/Scroll View/TransformContainer/ScaY 8\nwait 1\n" +
            "tree " + Scene + "LightFrame/Middle\ntree " + Scene + "LightLed");
        // Tree matches unindented root lines only, so the indented Middle inside the later
        // LightLed tree isn't picked up here.
        string truss = Tree(output, "Middle");
        Assert.Contains("  Left (-9.8, 0, 0)", truss);
        // Up's position follows the typed sizes: x = -10 is half of ScaX 20, and y = 8 is ScaY.
        Assert.Contains("  Up (-10, 8, 0) scale(1, 1, 1)", truss);
        Assert.Contains("    LightFrame(Clone) (0, -0.2, 0) scale(1, 1, 20)", truss);
        // The LED rows sit 1.5 above the truss.
        Assert.Contains("  Middle (0, 9.5, 0)", Tree(output, "LightLed"));
    }

    /// <summary>A copy rebuilds the group's rows; the old rows' HUD labels go with them, so each row keeps one
    /// label.</summary>
    [Fact]
    public void CopiedRowsKeepOneHudLabelEach()
    {
        string output = RunDesign(
            "tap LightLed/Left/Left0/LightLed(Clone)[1]\nwait 1\nclick Panel_LightLed/ContainerBottom/Scroll View/Count/AddR\nwait 1\n" +
            "tap LightLed1/Left/Left0/LightLed1(Clone)[1]\nwait 1\nclick Panel_LightLed1/ContainerBottom/Scroll View/Count/AddU\nwait 1\n" +
            "tap LightLed2/Middle/Middle/LightLed2(Clone)[1]\nwait 1\nclick Panel_LightLed2/ContainerBottom/Scroll View/Count/AddL\nwait 1\n" +
            "show");
        // The counts are taken over the single `show`. LedHud labels the middle row and two side
        // pairs after AddR (1 + 2 × 2), Led1Hud two pairs after AddU, and Led2Hud the middle row
        // and its AddL copy.
        Assert.Equal(1 + 2 * 2, Count(output, "HudContainer/LedHud"));
        Assert.Equal(2 * 2, Count(output, "HudContainer/Led1Hud"));
        Assert.Equal(2, Count(output, "HudContainer/Led2Hud"));
    }
}

/// <summary>
/// Shares the one in-process scene fixture with the rest of the collection, so changes made here
/// stay in the scene for the other tests.
/// </summary>
[Collection("In-process scene")]
public class InProcessLightTests
{
    readonly InProcessScene scene;
    public InProcessLightTests(InProcessScene scene) { this.scene = scene; }

    /// <summary>
    /// Returns the distinct bottom radii among a row's beams; a one-element result means the whole
    /// row shares that radius.
    /// </summary>
    static float[] Radii(Transform row)
    {
        return row.GetComponentsInChildren<Lightbeam>().Select(b => b.RadiusBottom).Distinct().ToArray();
    }

    /// <summary>A beam row's angle (its beams' radius) changes that row's beams only: the main group's middle row
    /// beside its side rows, and in LightBeam2 and LightBeam3 a row beside its copy below (deleted again after).</summary>
    [Fact]
    public void EachBeamRowKeepsItsOwnAngle()
    {
        // An empty result means the commands printed nothing, errors included. Escape closes the
        // panel before the next group is opened.
        Assert.Equal("", scene.Run("tap LightBeam/Middle/Middle/LightBeam(Clone)[1]\nwait 1\n" +
            "type Panel_LightBeam/ContainerBottom/Scroll View/Grid/Angle 3\nwait 1\nkey Escape"));
        Assert.Equal(new[] { 3f }, Radii(GameObject.Find(ElementPanelTests.Scene + "LightBeam/Middle/Middle").transform));
        // Angle 3 reaches the middle row's beams only; the side row Left0 keeps radius 1.
        Assert.Equal(new[] { 1f }, Radii(GameObject.Find(ElementPanelTests.Scene + "LightBeam/Left/Left0").transform));
        foreach (string g in new[] { "LightBeam2", "LightBeam3" })
        {
            string p = "Panel_" + g + "/ContainerBottom/Scroll View/";
            Assert.Equal("", scene.Run("tap " + g + "/Middle/Middle/" + g + "(Clone)[1]\nwait 1\nclick " + p + "Count/AddD\nwait 1\n" +
                "tap " + g + "/Middle/Middle[2]/" + g + "(Clone)[1]\nwait 1\ntype " + p + "Grid/Angle 3\nwait 1"));
            Transform rows = GameObject.Find(ElementPanelTests.Scene + g + "/Middle").transform;
            // Child 0 is the original row and child 1 the copy made by AddD. Only the copy, whose
            // lamp was tapped, gets radius 3.
            Assert.Equal(new[] { 1f }, Radii(rows.GetChild(0)));
            Assert.Equal(new[] { 3f }, Radii(rows.GetChild(1)));
            // Subtract deletes the selected copy row again, so the shared scene is back to one
            // middle row in this group.
            Assert.Equal("", scene.Run("click " + p + "Count/Subtract\nwait 1\nkey Escape"));
        }
    }
}
