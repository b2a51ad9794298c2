using System.Linq;
using Xunit;
using static HostRun;

/// <summary>The AR view and the view switches: Panel_Ar, Panel_Start, CameraCtr's keys, Panel_Eye.</summary>
public class ArViewTests
{
    [Fact]
    public void IntoArTrackingAndBack()
    {
        string output = RunDesign(
            "click PanelAr\nwait 1\ntree 3DScenes\ntree ARCamera(Clone)\ntree UI Root\n" +
            "click Panel_Start/ToggleWidget/Panel_Ar\nclick Panel_Start/ToggleWidget/Panel_Ar\ntree 3DScenes\n" +
            "click PanelAr\nwait 1\ntree 3DScenes\ntree UI Root\ntree ARCamera(Clone)");
        string[] scenes = Trees(output, "3DScenes"), ui = Trees(output, "UI Root");
        const string MainCamera = "\n        Pivot (0, 2, 0) scale(1, 1, 1)\n          Main Camera (";

        // Into AR: the AR camera instead of the main one, the scene at half scale with the plane, no floor,
        // background or HUD labels, and Panel_Start.
        Assert.Contains("\n  3DScene (0, 0, 0) scale(0.5, 0.5, 0.5)", scenes[0]);
        Assert.Contains("\n      Plane(Clone) ", scenes[0]);
        Assert.DoesNotContain("Floor(Clone)", scenes[0]);
        Assert.DoesNotContain("Background(Clone)", scenes[0]);
        Assert.DoesNotContain(MainCamera, scenes[0]);
        Assert.Single(Trees(output, "ARCamera(Clone)"));
        Assert.Contains("\n    Panel_Start (", ui[0]);
        Assert.DoesNotContain("HudContainer", ui[0]);

        // Panel_Start: the first click starts tracking, the second resets the scene and the map and starts again;
        // the scene is where it started, at the AR view's half scale.
        Assert.Equal(new[] { "startMarkerlessTracking", "resetMarkerless", "startMarkerlessTracking" },
            output.Split('\n').Where(l => l.StartsWith("VoidAR: ")).Select(l => l.Substring(8).Trim()));
        Assert.Contains("\n  3DScene (0, 0, 0) scale(0.5, 0.5, 0.5)\n    3DScene (0, 0, 0) scale(1, 1, 1)\n", scenes[1]);

        // Back: the main camera, full scale, no plane, no Panel_Start, the HUD labels again.
        Assert.Contains("\n  3DScene (0, 0, 0) scale(1, 1, 1)", scenes[2]);
        Assert.DoesNotContain("Plane(Clone)", scenes[2]);
        Assert.Contains(MainCamera, scenes[2]);
        Assert.Contains("error: no active object ARCamera(Clone)", output);
        Assert.DoesNotContain("Panel_Start", ui[1]);
        Assert.Contains("\n  HudContainer (", ui[1]);
    }

    [Fact]
    public void TSetsTheTopDownViewAndSpaceThePerspectiveView()
    {
        string[] rig = Trees(HostRun.Run(null, "key T\ntree FreeLookCameraRig\nkey Space\ntree FreeLookCameraRig"), "FreeLookCameraRig");
        Assert.Contains("\n  Pivot (0, 5, -8) scale(1, 1, 1) rot(90, 0, 0)\n", rig[0]);
        Assert.Contains("\n  Pivot (0, 2, 0) scale(1, 1, 1)\n", rig[1]);
    }

    [Fact]
    public void ADragTurnsTheRigUpToItsTiltLimitAndClosesThePanelAndTheWheelZooms()
    {
        string output = RunDesign("tap Screen(Clone)\nwait 1\ndrag 50 -20\nwait 1\ntree FreeLookCameraRig\ntree UI Root/Panel\n" +
            "drag 0 -1000\nwheel 0.1\ntree FreeLookCameraRig");
        string[] rig = Trees(output, "FreeLookCameraRig");
        // (50, -20) pixels are (5, -2) at 1.5 degrees each: a turn of 7.5 and a tilt of 3; the tilt stops at 75.
        Assert.Contains("FreeLookCameraRig (0, 0, 0) scale(1, 1, 1) rot(0, 7.5, 0)\n  Pivot (0, 2, 0) scale(1, 1, 1) rot(3, 0, 0)\n", rig[0]);
        Assert.Contains("\n  Pivot (0, 2, 0) scale(1, 1, 1) rot(75, 0, 0)\n", rig[1]);
        Assert.DoesNotContain("Panel_Screen", Tree(output, "Panel"));
        Assert.Contains("Main Camera (0, 0, -18) scale(1, 1, 1) fov(60)", rig[0]);
        // The wheel's 0.1 takes the closest distance from 18 to 15: a field of view of 15 / 4 + 45.
        Assert.Contains("Main Camera (0, 0, -18) scale(1, 1, 1) fov(48.75)", rig[1]);
    }

    [Fact]
    public void TheEyeSwitchHidesAndShowsThePanels()
    {
        string[] ui = Trees(RunDesign("click EyeToggle\ntree UI Root\nclick EyeToggle\ntree UI Root"), "UI Root");
        Assert.DoesNotContain("Panel_Price", ui[0]);
        Assert.Contains("\n  Panel (0, 0, 0) scale(1, 1, 1)\n    Panel_Price (", ui[1]);
    }
}
