using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>Builds what the Unity scene holds (Data/Scenes/Main.scene) and shows the first screen through SceneMgr.</summary>
    public static class SceneBuilder
    {
        public static void Build(string firstScene)
        {
            SceneManager.LoadScene("Main");
            SceneMgr.GetInstance.ShowScene((SceneType)Enum.Parse(typeof(SceneType), firstScene));
            PlayerLoop.Step();
        }
    }
}
