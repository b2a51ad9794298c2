/*
 * Writes a texture to disk as a JPEG under a random file name and returns the full path, choosing
 * the base folder per platform.
 */
using UnityEngine;
using System;
using System.IO;

public class ImageUtil
{

    public static string SaveImage(Texture2D tex)
    {
        if (null != tex)
        {
            // Guid format "N" gives 32 hex digits without hyphens, so each save gets a new name.
            string filename = Guid.NewGuid().ToString("N") + ".jpg";
            byte[] bytes;
            if (tex != null)
            {
                bytes = tex.EncodeToJPG();
                string path = PathForFile(filename);
                SaveNativeFile(bytes, path);

                return path;
            }
        }

        return null;
    }

    public static string PathForFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Drops the last five characters, cuts at the last slash and appends Documents:
            // "/a/App/Documents" becomes "/a/App/Docu", then "/a/App", then
            // "/a/App/Documents/x.jpg".
            string iPhonePath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
            iPhonePath = iPhonePath.Substring(0, iPhonePath.LastIndexOf('/'));
            return Path.Combine(Path.Combine(iPhonePath, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string androidPath = Application.persistentDataPath;
            // Android and the other platforms use the parent folder of persistentDataPath or
            // dataPath respectively.
            androidPath = androidPath.Substring(0, androidPath.LastIndexOf('/'));
            return Path.Combine(androidPath, filename);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
    public static void SaveNativeFile(byte[] bytes, string path)
    {
        // FileMode.Create overwrites any existing file at the path.
        FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
    }
}
