using System.IO;
using Frameworks.Data;
using Frameworks.Tool;
using UnityEngine;
using Xunit;

/// <summary>The framework's tools and the device plugins, in the one in-process scene (they need its frames).</summary>
[Collection("In-process scene")]
public class ToolTests
{
    readonly InProcessScene scene;
    public ToolTests(InProcessScene scene) { this.scene = scene; }

    class TextureLoader : LoaderToolBase<Texture2D>
    {
        protected override void LoaderComplete(Texture2D data) { }
    }

    class Pooled : MonoBehaviour { }

    /// <summary>A pool without a template makes a new object; an object taken by Get() isn't handed out again by
    /// type. Waking input before any sleep and a missing language don't fail.</summary>
    [Fact]
    public void PoolsAndToolsHandleTheirEdgeCases()
    {
        var pool = new MonoPool<Pooled>();
        Pooled made = pool.Get();
        Assert.NotNull(made);
        Assert.True(pool.Push(made, 1));
        Assert.Same(made, pool.Get());
        Assert.Null(pool.Get(1));

        AppTool.InputWakeUp();
        Assert.True(AppTool.CanInput);
        LanguageTool.Set("Klingon");
    }

    /// <summary>A file loaded from persistentDataPath arrives as a texture; the iOS SMS calls reach the SDK.</summary>
    [Fact]
    public void AFileLoaderHandsOnItsTextureAndTheIosSmsCallsReachTheSdk()
    {
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "tool.jpg"), new Texture2D(8, 4).EncodeToJPG());
        var loader = new GameObject("Loader").AddComponent<TextureLoader>();
        loader.pathType = PathTool.PathTypes.PersistentDataPath;
        loader.relativePath = "tool.jpg";
        loader.Load();
        Assert.Equal("", scene.Run("wait 0.1"));
        Assert.Equal(8, loader.Data.width);

        IOSPluginMain ios = GameObject.Find("IOSPluginMain").GetComponent<IOSPluginMain>();
        ios.SMSGetCode("13800000000");
        ios.SMSCommitCode("13800000000", "1234");
    }
}
