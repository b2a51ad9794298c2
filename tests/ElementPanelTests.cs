/*
 * Each test opens the default design in the host, taps a stage element to open its panel, types
 * into or clicks the controls under that panel's scroll view, and dumps parts of the scene tree.
 * The asserts compare positions, scales, rotations and clone counts with values worked out from
 * the groups' layout, and check the tips that a refused delete shows. InProcessElementTests works
 * on a scene kept alive between tests and reads the Unity objects directly, so it undoes its own
 * edits before asserting.
 */
using System.Linq;
using Xunit;
using static HostRun;

/// <summary>The stage-side element panels: a tapped element opens its panel, whose controls
/// change the group. Each run starts from the default design; edits count only 0.5 s after a panel opens, hence `wait 1`.</summary>
public class ElementPanelTests
{
    /// <summary>
    /// Path of the design's root group, put before each element name in tree steps and reused by
    /// the in-process test.
    /// </summary>
    internal const string Scene = "3DScenes/3DScene/3DScene/";
    /// <summary>
    /// Segment between a panel's name and its controls, so a control path reads as the panel name,
    /// Sv, then the control.
    /// </summary>
    internal const string Sv = "/ContainerBottom/Scroll View/";

    [Fact]
    public void StageHeightRaisesTheStageAndWhatStandsOnIt()
    {
        string output = RunDesign("tap Stage(Clone)[1]\nwait 1\ntype Panel_Stage" + Sv + "TransformContainer/ScaY 2\nwait 1\n" +
            "tree " + Scene + "Stage\ntree " + Scene + "Screen\ntree " + Scene + "StepF\ntree " + Scene + "Logo\ntree " + Scene + "Human");
        Assert.Contains("    Stage(Clone) (0, 0, 0) scale(12, 2, 6)", Tree(output, "Stage"));
        // The T-stage takes the main stage's height.
        Assert.Contains("    Stage(Clone) (0, 0, -6) scale(2, 2, 4)", Tree(output, "Stage"));
        // Things standing on the stage are lifted to its new height: the screen's Middle and the
        // humans' Main both sit at y 2.
        Assert.Contains("  Middle (0, 2, 0)", Tree(output, "Screen"));
        Assert.Contains("  Main (0, 2, 0)", Tree(output, "Human"));
        Assert.Contains("  Main (0, 0, -6) scale(1, 5, 5)", Tree(output, "Logo"));
        // Front steps: floor((2 + 0.1) / 0.2) - 1 = 9 a side.
        Assert.Equal(2 * 9, Count(Tree(output, "StepF"), "StepF(Clone)"));
    }

    [Fact]
    public void ChairRowCountAndRowsCountChangeTheSeating()
    {
        // With 4 rows of 4 on the left, the first block holds 16 chairs there, so Chair(Clone)[17]
        // is the first one past it.
        string output = RunDesign("tap Chair/Left/Chair(Clone)[1]\nwait 1\ntype Panel_Chair" + Sv + "RowCount 4\nwait 1\n" +
            "show\ntree " + Scene + "Chair\n" +
            // A chair of the second row block: removing that block closes the panel.
            "tap Chair/Left/Chair(Clone)[17]\nwait 1\ntype Panel_Chair" + Sv + "RowsCount 1\nwait 1\n" +
            "tree UI Root/Panel\ntree " + Scene + "Chair");
        string[] chairs = Trees(output, "Chair");
        // The first block has 4 rows of 4 now, then the second block's 2 rows: 2 * (4 + 2) * 4 = 48.
        Assert.Contains("Panel_Chair" + Sv + "Total/Label [label] 48", output);
        Assert.Equal(48, Count(chairs[0], "Chair(Clone)"));
        // RowsCount 1 leaves only the first block: 2 sides × 4 rows × 4 chairs = 32.
        Assert.Equal(2 * 4 * 4, Count(chairs[1], "Chair(Clone)"));
        Assert.DoesNotContain("  Panel_Chair (", Tree(output, "Panel"));
    }

    [Fact]
    public void ScreenTransformMovesAndSizesTheScreen()
    {
        string output = RunDesign("tap Screen(Clone)\nwait 1\ntype Panel_Screen" + Sv + "TransformContainer/PosX 1.5\n" +
            "type Panel_Screen" + Sv + "TransformContainer/ScaX 6\ntype Panel_Screen" + Sv + "TransformContainer/ScaY abc\nwait 1\n" +
            "show\ntree " + Scene + "Screen");
        // An entry that isn't a number keeps the value it had.
        Assert.Contains("    Screen(Clone) (1.5, 0.5, 2) scale(6, 4, 0.1)", Tree(output, "Screen"));
        // The input field is set back to the kept 4 rather than left showing abc.
        Assert.Contains("TransformContainer/ScaY [input] 4", output);
    }

    [Fact]
    public void SideScreenMovesBothCopiesCopiesUpAndDeletesOnlyARemovablePair()
    {
        string p = "Panel_SideScreen" + Sv;
        // The default pair refuses Subtract, AddU then makes a copy above it, and the copy's left
        // side, tapped as SideScreen(Clone)[2], is the one deleted at the end.
        string output = RunDesign("tap SideScreen/Right/SideScreen(Clone)\nwait 1\ntype " + p + "TransformContainer/PosX 7\n" +
            "type " + p + "TransformContainer/RotY 10\n" +
            "click " + p + "Count/Subtract\nwait 1\nshow\ntree " + Scene + "SideScreen\n" +
            "click " + p + "Count/AddU\nwait 1\ntree UI Root/Panel\ntree " + Scene + "SideScreen\n" +
            "tap SideScreen/Left/SideScreen(Clone)[2]\nwait 1\nclick " + p + "Count/Subtract\nwait 1\ntree " + Scene + "SideScreen");
        string[] screens = Trees(output, "SideScreen");
        // The pair can't be removed (cantremove): the tip, and both copies moved to x = -7 and 7 and turned as the
        // group builds them (the left one mirrored), before and after the copy rebuilds them.
        Assert.Contains("[label] 不能删除该屏幕", output);
        // The left copy mirrors the typed values: x 7 becomes -7, and a yaw of 10 becomes 360 - 10
        // = 350.
        Assert.Contains("    SideScreen(Clone) (-7, 1, 1) scale(3, 2, 0.1) rot(0, 350, 0)", screens[0]);
        Assert.Contains("    SideScreen(Clone) (7, 1, 1) scale(3, 2, 0.1) rot(0, 10, 0)", screens[0]);
        Assert.Contains("    SideScreen(Clone) (7, 1, 1) scale(3, 2, 0.1) rot(0, 10, 0)", screens[1]);
        Assert.Equal(2, Count(screens[0], "SideScreen(Clone)"));
        // The copy goes up by 0.5 + its height on both sides, and the panel closes.
        Assert.DoesNotContain("  Panel_SideScreen (", Tree(output, "Panel"));
        // With a height of 2 at y 1, the copy sits at 1 + 0.5 + 2 = 3.5.
        Assert.Contains("    SideScreen(Clone) (-7, 3.5, 1)", screens[1]);
        Assert.Contains("    SideScreen(Clone) (7, 3.5, 1)", screens[1]);
        // The copy can be deleted: both of its sides go.
        Assert.Equal(2, Count(screens[2], "SideScreen(Clone)"));
        // No 3.5 left in the tree means neither side of the copy remains.
        Assert.DoesNotContain("3.5", screens[2]);
    }

    [Fact]
    public void HumanMovesCopiesAndDeletesOnlyACopy()
    {
        string p = "Panel_Human" + Sv;
        string output = RunDesign("tap Human(Clone)\nwait 1\ntype " + p + "TransformContainer/PosZ -2\nclick " + p + "Count/Copy\nwait 1\n" +
            "tree " + Scene + "Human\ntap Human(Clone)[1]\nwait 1\nclick " + p + "Count/Subtract\nwait 1\nshow\n" +
            "tap Human(Clone)[2]\nwait 1\nclick " + p + "Count/Subtract\nwait 1\ntree " + Scene + "Human");
        string[] humans = Trees(output, "Human");
        Assert.Contains("    Human(Clone) (0, 0, -2) scale(0.6, 1.8, 0.1)", humans[0]);
        // The copy is made after the move and stands one unit further along z than the original:
        // -2 + 1 = -1.
        Assert.Contains("    Human(Clone) (0, 0, -1) scale(0.6, 1.8, 0.1)", humans[0]);
        Assert.Contains("[label] 不能删除该人物", output);
        Assert.Equal(1, Count(humans[1], "Human(Clone)"));
        // The figure left is the original, still at the typed z.
        Assert.Contains("(0, 0, -2)", humans[1]);
    }

    [Fact]
    public void SoundNumRestacksBothSidesAndSubtractDeletesOnlyARemovableRow()
    {
        string p = "Panel_Sound" + Sv;
        // Num sets how many speakers row 1 stacks per side; the later tap on Left0 picks a speaker
        // of row 0.
        string output = RunDesign("tap Sound/Right/Right1/Sound(Clone)[1]\nwait 1\ntype " + p + "Num 4\nwait 1\ntree " + Scene + "Sound\n" +
            "click " + p + "Count/Subtract\nwait 1\ntree " + Scene + "Sound\n" +
            "tap Sound/Left/Left0/Sound(Clone)[1]\nwait 1\nclick " + p + "Count/Subtract\nwait 1\nshow\ntree " + Scene + "Sound");
        string[] sounds = Trees(output, "Sound");
        // Row 1 (removable) holds 4 speakers a side, stacked 0.375 apart, next to row 0's 3.
        Assert.Equal(2 * (3 + 4), Count(sounds[0], "Sound(Clone)"));
        // Row 1's sides are mirrored: Left1 at x -8 with yaw 15, Right1 at x 8 with yaw 360 - 15 =
        // 345.
        Assert.Contains("    Left1 (-8, 0, -3) scale(1, 1, 1) rot(0, 15, 0)\n      Sound(Clone) (0, 0, 0)", sounds[0]);
        Assert.Contains("    Right1 (8, 0, -3) scale(1, 1, 1) rot(0, 345, 0)\n      Sound(Clone) (0, 0, 0)", sounds[0]);
        // The fourth speaker of a stack is at 3 × 0.375 = 1.125, shown rounded to 1.13, once on
        // each side.
        Assert.Equal(2, Count(sounds[0], "Sound(Clone) (0, 1.13, 0)"));
        // Subtract removes both sides of row 1.
        Assert.Equal(2 * 3, Count(sounds[1], "Sound(Clone)"));
        // Row 0 can't be removed: the tip, and its speakers stay.
        Assert.Contains("[label] 不能删除该音响", output);
        Assert.Equal(2 * 3, Count(sounds[2], "Sound(Clone)"));
    }

    [Fact]
    public void FanSongMovesBothSidesCopiesAndDeletesOnlyACopy()
    {
        string p = "Panel_FanSong" + Sv;
        // The copy of the Left0/Right0 pair is Left1/Right1. Tapping Left0 again tries to delete
        // the original, and the Right1 tap deletes the copy.
        string output = RunDesign("tap FanSong/Left/Left0/FanSong(Clone)\nwait 1\ntype " + p + "TransformContainer/PosX 3\n" +
            "click " + p + "Count/Copy\nwait 1\ntree " + Scene + "FanSong\n" +
            "tap FanSong/Left/Left0/FanSong(Clone)\nwait 1\nclick " + p + "Count/Subtract\nwait 1\nshow\n" +
            "tap FanSong/Right/Right1/FanSong(Clone)\nwait 1\nclick " + p + "Count/Subtract\nwait 1\ntree " + Scene + "FanSong");
        string[] fans = Trees(output, "FanSong");
        // The typed x 3 holds on the right and is mirrored to -3 on the left, and the yaws 10 and
        // 350 are mirrored the same way. The copy pair is 1 further along z (-2.5 + 1 = -1.5) and
        // shares the tilt of 351.5.
        foreach (string pair in new[] { "Left0 (-3, 0, -2.5) scale(1, 1, 1) rot(351.5, 350", "Right0 (3, 0, -2.5) scale(1, 1, 1) rot(351.5, 10",
            "Left1 (-3, 0, -1.5) scale(1, 1, 1) rot(351.5, 350", "Right1 (3, 0, -1.5) scale(1, 1, 1) rot(351.5, 10" })
            Assert.Contains("    " + pair + ", 0)\n      FanSong(Clone)", fans[0]);
        Assert.Contains("[label] 不能删除该返送", output);
        Assert.Equal(2, Count(fans[1], "FanSong(Clone)"));
        // The pair left after the delete is the original Left0/Right0.
        Assert.Contains("    Left0 (-3, 0, -2.5) scale(1, 1, 1) rot(351.5, 350, 0)\n      FanSong(Clone)", fans[1]);
    }

    [Fact]
    public void StepFPositionAndWidthRebuildTheStepsAndTheSwitchHidesThem()
    {
        string p = "Panel_StepF" + Sv;
        // The two flights are edited as one: PosX 5 puts them at x ∓5 and ScaX 2 sets each step's
        // width, before IsShowStep is clicked.
        string output = RunDesign("tap StepF/Left/StepF(Clone)[1]\nwait 1\ntype " + p + "TransformContainer/PosX 5\n" +
            "type " + p + "TransformContainer/ScaX 2\nwait 1\ntree " + Scene + "StepF\nclick " + p + "IsShowStep\nwait 1\ntree " + Scene + "StepF");
        string built = Trees(output, "StepF")[0];
        Assert.Contains("  Left (-5, 0, -6) scale(1, 1, 1)\n    StepF(Clone) (0, 0, 0) scale(2, 0.2, 1.5)", built);
        Assert.Contains("  Right (5, 0, -6) scale(1, 1, 1)\n    StepF(Clone) (0, 0, 0) scale(2, 0.2, 1.5)", built);
        // A StepF tree with just its root line means the switch took away both flights and all
        // their steps.
        Assert.Equal("StepF (0, 0, 0) scale(1, 1, 1)", Tree(output, "StepF"));
    }

    [Fact]
    public void StepSPositionAndWidthRebuildTheStepsAndTheSwitchHidesThem()
    {
        string p = "Panel_StepS" + Sv;
        // The side flights take PosZ -2 as their z, keep x ∓6 beside the 12-wide stage, and face
        // each other with yaws 90 and 270.
        string output = RunDesign("tap StepS/Right/StepS(Clone)[1]\nwait 1\ntype " + p + "TransformContainer/PosZ -2\n" +
            "type " + p + "TransformContainer/ScaX 2\nwait 1\ntree " + Scene + "StepS\nclick " + p + "IsShowStep\nwait 1\ntree " + Scene + "StepS");
        string built = Trees(output, "StepS")[0];
        Assert.Contains("  Left (-6, 0, -2) scale(1, 1, 1) rot(0, 90, 0)\n    StepS(Clone) (0, 0, 0) scale(2, 0.2, 1.5)", built);
        Assert.Contains("  Right (6, 0, -2) scale(1, 1, 1) rot(0, 270, 0)\n    StepS(Clone) (0, 0, 0) scale(2, 0.2, 1.5)", built);
        // As with the front steps, the switch leaves only the root.
        Assert.Equal("StepS (0, 0, 0) scale(1, 1, 1)", Tree(output, "StepS"));
    }

    [Fact]
    public void SideStepsStayBesideTheStageWhenEdited()
    {
        // The side flights stand at the stage's x ∓ half its width; an edit of the side steps passed the stage's -z as x.
        string output = RunDesign("tap Stage(Clone)[1]\nwait 1\ntype Panel_Stage" + Sv + "TransformContainer/PosX 1\n" +
            "type Panel_Stage" + Sv + "TransformContainer/PosZ 2\nwait 1\ntap StepS/Right/StepS(Clone)[1]\nwait 1\n" +
            "type Panel_StepS" + Sv + "TransformContainer/ScaX 1.5\nwait 1\ntree " + Scene + "StepS");
        // With the stage moved to x 1 and 12 wide: 1 - 6 = -5 on the left and 1 + 6 = 7 on the
        // right; z is not checked.
        Assert.Contains("  Left (-5, 0, ", Tree(output, "StepS"));
        Assert.Contains("  Right (7, 0, ", Tree(output, "StepS"));
    }

    [Fact]
    public void FloorSizeAndTextureSwitchChangeTheFloorWhichStaysOnTheGround()
    {
        string p = "Panel_Floor" + Sv;
        string output = RunDesign("tap Floor(Clone)\nwait 1\ntype " + p + "TransformContainer/ScaX 40\ntype " + p + "TransformContainer/PosY 5\n" +
            "click " + p + "IsShowTexture\nwait 1\ntree " + Scene + "Floor");
        // PosY 5 is typed but the floor ends at y 0.32. The length goes to 40 while the depth
        // stays 30, and FloorTex is checked directly under the floor after the texture switch.
        Assert.Contains("    Floor(Clone) (0, 0.32, 0) scale(40, 0.1, 30) rot(0, 180, 0)\n      FloorTex", Tree(output, "Floor"));
    }

    [Fact]
    public void BackgroundLengthHeightAndPositionChangeTheBoard()
    {
        // Fails before Panel_Background got the SetUpdateBackground its Bind invokes: every edit was ignored.
        string p = "Panel_Background" + Sv;
        string output = RunDesign("tap Background(Clone)\nwait 1\ntype " + p + "TransformContainer/ScaX 25\ntype " + p + "TransformContainer/ScaZ 12\n" +
            "type " + p + "TransformContainer/PosY 6\nwait 1\ntree " + Scene + "Background");
        // ScaZ sets the board's z scale while y stays 0.1, and the typed height 6 moves it up with
        // z 9 unchanged.
        Assert.Contains("    Background(Clone) (0, 6, 9) scale(25, 0.1, 12)", Tree(output, "Background"));
        Assert.DoesNotContain("couldn't be called", output);
    }

    [Fact]
    public void LogoLengthChangesTheRamp()
    {
        string output = RunDesign("tap Logo(Clone)\nwait 1\ntype Panel_Logo" + Sv + "TransformContainer/ScaX 8\nwait 1\ntree " + Scene + "Logo");
        // Only the length axis changes; the ramp stays at the origin.
        Assert.Contains("    Logo(Clone) (0, 0, 0) scale(8, 1, 1)", Tree(output, "Logo"));
    }

    [Fact]
    public void FontMovesCopiesAndDeletesOnlyACopy()
    {
        string p = "Panel_Font" + Sv;
        // The copy is made after the move and stands one unit above the original: 6 + 1 = 7.
        string output = RunDesign("tap Font(Clone)\nwait 1\ntype " + p + "TransformContainer/PosY 6\nclick " + p + "Count/Copy\nwait 1\n" +
            "tree " + Scene + "Font\ntap Font(Clone)[1]\nwait 1\nclick " + p + "Count/Subtract\nwait 1\nshow\n" +
            "tap Font(Clone)[2]\nwait 1\nclick " + p + "Count/Subtract\nwait 1\ntree " + Scene + "Font");
        string[] fonts = Trees(output, "Font");
        Assert.Contains("    Font(Clone) (0, 6, 4) scale(1, 1, 1)", fonts[0]);
        Assert.Contains("    Font(Clone) (0, 7, 4) scale(1, 1, 1)", fonts[0]);
        Assert.Contains("[label] 不能删除该字", output);
        Assert.Equal(1, Count(fonts[1], "Font(Clone)"));
        // The text left is the original at the typed height 6.
        Assert.Contains("    Font(Clone) (0, 6, 4)", fonts[1]);
    }

    [Fact]
    public void ChoosingAFontShowsOnlyThatTextAndIsSaved()
    {
        string dir = NewDataDir();
        // 楷书 is typed first and refused because the FontType list lacks it, so 黑体 is the only
        // choice applied before the save steps.
        string output = RunDesign("tap Font(Clone)\nwait 1\ntype Panel_Font" + Sv + "FontType 楷书\ntype Panel_Font" + Sv + "FontType 黑体\n" +
            "wait 1\ntree " + Scene + "Font\nkey Escape\nclick Btn_OpenList\nwait 1\nclick Btn_SaveProject\nwait 1\n" +
            "type DsyName_Input 字\nclick Btn_Save\nwait 1", dir);
        Assert.Contains("error: 楷书 is not among the items", output);
        // The font's child must come straight after the Font(Clone) line, at any indentation.
        Assert.Matches(@"Font\(Clone\) \([^\n]*\n *Hei \(", Tree(output, "Font"));
        Assert.DoesNotContain("Song (", Tree(output, "Font"));
        Assert.DoesNotContain("Kai (", Tree(output, "Font"));
        // The saved design is JSON with fontName set to the chosen font; the optional space lets
        // either spacing after the colon match.
        Assert.Matches("\"fontName\": ?\"黑体\"", System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "字.dsy")));
    }

    [Fact]
    public void AStageLowerThanOneTenthIsFlattened()
    {
        // StageElE.SetScale clamps a height under 0.1 to 0.01; it then set the unclamped scale again.
        string output = RunDesign("tap Stage(Clone)[1]\nwait 1\ntype Panel_Stage" + Sv + "TransformContainer/ScaY 0.05\nwait 1\ntree " + Scene + "Stage");
        // 0.05 is under the 0.1 limit, so the stored height is 0.01, with length 12 and depth 6
        // kept.
        Assert.Contains("    Stage(Clone) (0, 0, 0) scale(12, 0.01, 6)", Tree(output, "Stage"));
    }
}

/// <summary>
/// Classes in this collection share one InProcessScene, so changes a test leaves behind stay for
/// the next one.
/// </summary>
[Collection("In-process scene")]
public class InProcessElementTests
{
    readonly InProcessScene scene;
    public InProcessElementTests(InProcessScene scene) { this.scene = scene; }

    /// <summary>Two texts in the same font (黑体) keep their own colours: a colour given to the copy doesn't reach the
    /// original (each text has its own material). The copy is deleted again after.</summary>
    [Fact]
    public void TwoTextsKeepTheirOwnColours()
    {
        string p = "Panel_Font" + ElementPanelTests.Sv;
        // Each Run is asserted to print nothing; the copy is tapped as Font(Clone)[2] and given
        // pure green.
        Assert.Equal("", scene.Run("tap Font(Clone)\nwait 1\ntype " + p + "FontType 黑体\nclick " + p + "Count/Copy\nwait 1\n" +
            "tap Font(Clone)[2]\nwait 1\ntype " + p + "Color #00FF00\nwait 1\nkey Escape"));
        // Colours are read from each TextMesh's shared material under Font/Main while the copy
        // still exists.
        UnityEngine.Color[] colours = UnityEngine.GameObject.Find(ElementPanelTests.Scene + "Font/Main").GetComponentsInChildren<UnityEngine.TextMesh>()
            .Select(t => t.GetComponent<UnityEngine.Renderer>().sharedMaterial.color).ToArray();
        // The copy is deleted before the asserts, so a failing check still leaves the shared scene
        // with one text.
        Assert.Equal("", scene.Run("tap Font(Clone)[2]\nwait 1\nclick " + p + "Count/Subtract\nwait 1\nkey Escape"));
        Assert.Equal(2, colours.Length);
        // Exactly one of the two materials is green, so the copy's colour did not reach the
        // original.
        Assert.Single(colours, c => c == UnityEngine.Color.green);
    }
}
