/// <summary>
/// 场景类型: one member for each scene class, named as the class it shows.
/// </summary>
public enum SceneType
{
    SceneMain,
    SceneLoading,
    Scene_Main,
    Scene_Loding
}
