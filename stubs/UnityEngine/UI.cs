// Stand-in for Unity's UnityEngine.UI (uGUI): the scripts bring the namespace in but use none of its types.
namespace UnityEngine.UI
{
    internal static class Namespace { }
}
