using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>Runs the host (the README's start command) as a user would: commands on standard input, output back.</summary>
public static class HostRun
{
    /// <summary>A fresh persistentDataPath (PlayerPrefs, saved designs, picked images).</summary>
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "stage-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(string scene, string commands, string dataDir = null)
    {
        var info = new ProcessStartInfo("mono", "Host.exe " + (scene ?? ""))
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        info.EnvironmentVariables[UnityEngine.Application.PersistentDataPathVariable] = dataDir ?? NewDataDir();
        using (Process p = Process.Start(info))
        {
            var input = new StreamWriter(p.StandardInput.BaseStream, new UTF8Encoding(false));
            input.Write(commands.Replace("\r", "") + "\nquit\n");
            input.Close();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(300000)) p.Kill();
            return output;
        }
    }
}
