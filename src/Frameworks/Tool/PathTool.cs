/*
 * Turns a relative path into a full location for the chosen storage area. Resources paths pass
 * through untouched, and the data, persistent and cache areas prepend the matching Application
 * folder. Streaming assets get a root that depends on the platform.
 */
using UnityEngine;
namespace Frameworks.Tool
{
    public sealed class PathTool
    {
        /// <summary>
        /// 路径类枚举
        /// </summary>
        public enum PathTypes
        {
            /// <summary>
            /// Relative to a Resources folder and used as is with Resources loading.
            /// </summary>
            Resources,
            StreamingAssetsPath,
            PersistentDataPath,
            TemporaryCachePath,
            DataPath
        }

        /// <summary>
        /// 通过相对路径得到绝对路径
        /// </summary>
        /// <param name="relativePath">相对路径</param>
        /// <param name="pathType"></param>
        /// <returns></returns>
        public static string GetAbsolutePath(string relativePath, PathTypes pathType)
        {
            // Stays empty for streaming assets on any platform not handled below.
            string absolutePath = string.Empty;
            switch (pathType)
            {
                case PathTypes.Resources:

                    absolutePath = relativePath;
                    break;

                case PathTypes.DataPath:

                    // Example: a relativePath of a/b.png gives Application.dataPath + "/a/b.png".
                    absolutePath = Application.dataPath + "/" + relativePath;
                    break;

                case PathTypes.PersistentDataPath:

                    absolutePath = Application.persistentDataPath + "/" + relativePath;
                    break;

                case PathTypes.TemporaryCachePath:

                    absolutePath = Application.temporaryCachePath + "/" + relativePath;
                    break;

                case PathTypes.StreamingAssetsPath:

                    // Desktop players and editors on Windows and macOS read streaming assets as
                    // plain files under the data folder.
                    if (Application.platform == RuntimePlatform.WindowsPlayer ||
                        Application.platform == RuntimePlatform.OSXPlayer ||
                        Application.platform == RuntimePlatform.WindowsEditor ||
                        Application.platform == RuntimePlatform.OSXEditor)
                    {
                        absolutePath = Application.dataPath + "/StreamingAssets/" + relativePath;

                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        // On iOS, streaming assets sit in the Raw folder inside the app data path.
                        absolutePath = Application.dataPath + "/Raw/" + relativePath;
                    }

                    else if (Application.platform == RuntimePlatform.Android)
                    {
                        absolutePath = "jar:file://" + Application.dataPath + "!/assets/" + relativePath;
                    }
                    break;
            }
            return absolutePath;
        }
    }
}
