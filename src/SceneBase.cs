/// <summary>
/// 场景基类: a full screen under "UI Root", shown one at a time by SceneMgr.
/// </summary>
public abstract class SceneBase : UIBase
{
    protected SceneType _type;

    public SceneType Type { get { return _type; } }

    public virtual void OnInit(params object[] sceneArgs)
    {
    }
}
