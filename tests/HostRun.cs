using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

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
        using (var host = new HostSession(scene, dataDir))
        {
            host.Send(commands);
            return host.Quit();
        }
    }

    /// <summary>The trial start (Scene_Main, the background clicked: the default design and the work panels), then the commands.</summary>
    public static string RunDesign(string commands, string dataDir = null)
    {
        return Run(null, "click Btn_Loding_bg\nwait 2\n" + commands, dataDir);
    }

    /// <summary>Every tree printed for an object named root, in order: its line and the indented lines below it.</summary>
    public static string[] Trees(string output, string root)
    {
        string[] lines = output.Split('\n');
        var trees = Enumerable.Range(0, lines.Length).Where(i => lines[i].StartsWith(root + " ("))
            .Select(s => string.Join("\n", lines.Skip(s).TakeWhile((l, i) => i == 0 || l.StartsWith(" ")))).ToArray();
        Assert.True(trees.Length > 0, output);
        return trees;
    }

    /// <summary>The last tree printed for an object named root.</summary>
    public static string Tree(string output, string root)
    {
        return Trees(output, root).Last();
    }

    public static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }
}

/// <summary>The host run interactively: commands are written as the test goes and the output is read as it comes,
/// for a step that needs what the host printed before (the SMS code).</summary>
public sealed class HostSession : IDisposable
{
    readonly Process process;
    readonly StreamWriter input;
    readonly StringBuilder output = new StringBuilder();
    readonly Thread reader;

    public HostSession(string scene, string dataDir = null)
    {
        var info = new ProcessStartInfo("mono", "Host.exe " + (scene ?? ""))
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        info.EnvironmentVariables[UnityEngine.Application.PersistentDataPathVariable] = dataDir ?? HostRun.NewDataDir();
        process = Process.Start(info);
        input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false));
        reader = new Thread(() =>
        {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
                lock (output)
                {
                    output.AppendLine(line);
                    Monitor.PulseAll(output);
                }
        });
        reader.Start();
    }

    public void Send(string commands)
    {
        input.Write(commands.Replace("\r", "") + "\n");
        input.Flush();
    }

    /// <summary>Waits until the output so far matches the pattern (at most a minute) and returns the match.</summary>
    public Match WaitFor(string pattern)
    {
        DateTime end = DateTime.Now.AddMinutes(1);
        lock (output)
            while (true)
            {
                Match m = Regex.Match(output.ToString(), pattern);
                TimeSpan left = end - DateTime.Now;
                if (m.Success || left <= TimeSpan.Zero || !reader.IsAlive) return m;
                Monitor.Wait(output, left);
            }
    }

    /// <summary>Ends the host and returns all it printed.</summary>
    public string Quit()
    {
        try
        {
            Send("quit");
            input.Close();
        }
        catch (IOException) { } // the host has ended by itself (Application.Quit)
        if (!process.WaitForExit(300000)) process.Kill();
        reader.Join();
        lock (output) return output.ToString();
    }

    public void Dispose()
    {
        if (!process.HasExited) process.Kill();
        process.Dispose();
    }
}
