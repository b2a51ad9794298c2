/*
 * Starts the host with no scene and with Scene_Loding, then checks the first UI tree, the login
 * panel's refusal of an empty name, and that clicking the loading background leaves Scene_Loding.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsSceneMain()
    {
        string output = HostRun.Run(null, "tree UI Root");
        Assert.Contains("Scene_Main", output);
        Assert.Contains("Btn_Loding_bg", output);
    }

    [Fact]
    public void LodingSceneOpensLoginWhoseEmptyNameIsRefused()
    {
        string output = HostRun.Run("Scene_Loding", "click Btn_Loding_bg\nwait 1\nshow\nclick Btn_Login\nshow");
        Assert.Contains("Panel_Login/Login_window_bg/UserName_Input [input]", output);
        Assert.Contains("Tip(Clone) [label] 用户名或手机号违法,请重试!", output);
        Assert.DoesNotContain("Scene_Loding", HostRun.Run("Scene_Loding", "click Btn_Loding_bg\ntree UI Root"));
    }
}
