using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Host
{
    /// <summary>The host's input commands. A path is a full path or a unique end of one among active objects;
    /// `name[2]` picks the second of siblings that share a name.</summary>
    public class Commands
    {
        readonly TextWriter m_Out;
        public Commands(TextWriter output) { m_Out = output; }

        /// <summary>Runs one command line; false when the host should end.</summary>
        public bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "quit": return false;
                    case "wait": PlayerLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
                    case "tree": Tree(rest); break;
                    default: m_Out.WriteLine("error: unknown command " + verb); return true;
                }
            }
            catch (Exception e) { m_Out.WriteLine("error: " + e.Message); }
            PlayerLoop.Step();
            return true;
        }

        void Tree(string path)
        {
            if (path.Length == 0)
                foreach (GameObject root in PlayerLoop.Roots.ToArray()) Print(root, 0);
            else Print(Find(path), 0);
        }

        void Print(GameObject go, int depth)
        {
            if (!go.activeInHierarchy) return;
            Transform t = go.transform;
            m_Out.WriteLine(new string(' ', depth * 2) + go.name + " " + V(t.localPosition) + " scale" + V(t.localScale));
            foreach (Transform child in t) Print(child.gameObject, depth + 1);
        }

        static string V(Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
        }

        /// <summary>The full path of an object, with [n] where siblings share its name.</summary>
        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) parts.Insert(0, Segment(t));
            return string.Join("/", parts);
        }

        static string Segment(Transform t)
        {
            IEnumerable<Transform> siblings = t.parent == null
                ? PlayerLoop.Roots.Select(r => r.transform)
                : t.parent.Cast<Transform>();
            List<Transform> same = siblings.Where(s => s.gameObject.activeInHierarchy && s.name == t.name).ToList();
            return same.Count > 1 ? t.name + "[" + (same.IndexOf(t) + 1) + "]" : t.name;
        }

        /// <summary>Finds an active object by full path or by a unique end of its path.</summary>
        public static GameObject Find(string path)
        {
            string[] want = path.Trim('/').Split('/');
            var found = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                string[] have = PathOf(go).Split('/');
                if (have.Length < want.Length) continue;
                bool match = true;
                for (int i = 1; i <= want.Length && match; i++)
                    match = SegmentMatches(have[have.Length - i], want[want.Length - i]);
                if (match)
                {
                    if (have.Length == want.Length) return go;
                    found.Add(go);
                }
            }
            if (found.Count == 1) return found[0];
            if (found.Count == 0) throw new Exception("no active object " + path);
            throw new Exception("ambiguous path " + path + ": " + string.Join(", ", found.Take(5).Select(PathOf)));
        }

        static bool SegmentMatches(string have, string want)
        {
            // A plain name matches any of several siblings named alike (so it is ambiguous); name[n] picks one.
            return have == want || (!Regex.IsMatch(want, @"\[\d+\]$") && Regex.Replace(have, @"\[\d+\]$", "") == want);
        }
    }
}
