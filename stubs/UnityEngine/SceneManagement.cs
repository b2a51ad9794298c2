// Stand-in for Unity's UnityEngine.SceneManagement. The player (the host) loads its first scene from
// Data/Scenes/<name>.scene, written in the view-file format (see Resources.cs).
using System.IO;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            ViewFile.LoadScene(Path.Combine(Application.dataPath, "Scenes", sceneName + ".scene"));
        }
    }
}
