using Xunit;

/// <summary>The trial path of Scene_Main: the default design, the work panels, the run count and the countdown.</summary>
public class TrialPathTests
{
    const string Scene = "3DScenes/3DScene/3DScene/";

    [Fact]
    public void FirstStartLoadsTheDefaultDesignAndOpensTheWorkPanels()
    {
        string output = HostRun.RunDesign("show\ntree UI Root/Panel\ntree " + Scene + "Chair\ntree " + Scene + "LightLed");
        Assert.Contains("[label] 剩余使用次数: 1 次！", output);
        foreach (string panel in new[] { "Panel_Price", "Panel_IO", "Panel_Toggle", "Panel_Ar" })
            Assert.Contains("  " + panel + " (", output);
        Assert.DoesNotContain("Scene_Main", HostRun.RunDesign("tree UI Root"));
        // Chairs: two mirrored blocks of (3 + 2) rows by 4 columns.
        Assert.Equal(2 * 5 * 4, HostRun.Count(output, "Chair(Clone)"));
        // LED rows: a middle row of 8, and a pair of rows of 3 on both sides.
        Assert.Equal(8 + 3 * 2, HostRun.Count(output, "LightLed(Clone)"));
    }

    [Fact]
    public void TheThirdStartAsksForALogin()
    {
        string dir = HostRun.NewDataDir();
        Assert.Contains("剩余使用次数: 1 次！", HostRun.RunDesign("show", dir));
        Assert.Contains("剩余使用次数: 0 次！", HostRun.RunDesign("show", dir));
        string third = HostRun.Run(null, "click Btn_Loding_bg\nwait 1\nshow", dir);
        Assert.Contains("Panel_Login/Login_window_bg/UserName_Input [input]", third);
        Assert.DoesNotContain("剩余使用次数", third);
    }

    [Fact]
    public void TheTrialQuitsAfterItsCountdown()
    {
        string output = HostRun.Run(null, "click Btn_Loding_bg\nwait 250\nshow\nwait 60\nshow");
        int countdown = output.IndexOf("[label] (52s后退出)");
        Assert.True(countdown > 0, output);
        int quit = output.IndexOf("Application.Quit");
        Assert.True(quit > countdown);
        Assert.DoesNotContain("后退出", output.Substring(quit));
    }
}
