using System;
using UnityEngine;

namespace Host
{
    /// <summary>Does the Unity player's part: builds the scene, shows the first screen, then reads one command
    /// a line from standard input and runs frames between them, until `quit`, the end of input or Application.Quit.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var utf8 = new System.Text.UTF8Encoding(false);
            Console.SetOut(new System.IO.StreamWriter(Console.OpenStandardOutput(), utf8) { AutoFlush = true });
            Console.SetIn(new System.IO.StreamReader(Console.OpenStandardInput(), utf8));
            SceneBuilder.Build(args.Length > 0 ? args[0] : "Scene_Main");
            var commands = new Commands(Console.Out);
            string line;
            while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
                if (!commands.Run(line)) break;
            return 0;
        }
    }
}
