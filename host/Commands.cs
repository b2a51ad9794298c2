/*
 * Drives a headless run of the UI from text commands. Run splits each line into a verb and its
 * arguments, acts through NGUI, EasyTouch, Input or PlayerLoop, and then advances one frame.
 * Objects are named by slash paths that PathOf builds and Find resolves, so the paths printed by
 * show can be fed back into click, type or tap. Every failure inside a command is caught and
 * written out as an "error:" line, so one bad command does not end the host.
 */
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
            // Blank lines and lines starting with # are skipped without running a frame.
            if (line.Length == 0 || line.StartsWith("#")) return true;
            // Only the first space splits verb from arguments, so "type A/B hello world" gives
            // verb "type" and rest "A/B hello world".
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "quit": return false;
                    // wait runs frames for the given number of seconds and returns before the
                    // single Step below. Its argument is parsed with the invariant culture, so
                    // "0.5" must use a dot.
                    case "wait": PlayerLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
                    case "tree": Tree(rest); break;
                    case "click": Click(Find(rest)); break;
                    case "type": Type(rest); break;
                    case "tap": HedgehogTeam.EasyTouch.EasyTouch.SimulateSimpleTap(Find(rest)); break;
                    case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                    case "drag": HedgehogTeam.EasyTouch.EasyTouch.SimulateDrag(new Vector2(Number(rest, 0), Number(rest, 1))); break;
                    case "pinch": HedgehogTeam.EasyTouch.EasyTouch.SimulatePinch(Number(rest, 0)); break;
                    case "wheel": Input.SetAxis("Mouse ScrollWheel", Number(rest, 0)); break;
                    case "pick": com.cydatix.rennenia.AndroidDirectCall.NextImage = Path.GetFullPath(rest); break;
                    case "show": Show(); break;
                    // An unknown verb returns before the frame step, so it leaves the scene
                    // untouched.
                    default: m_Out.WriteLine("error: unknown command " + verb); return true;
                }
            }
            catch (Exception e) { m_Out.WriteLine("error: " + e.Message); }
            // Reached after each known command and after any caught error, so the effects of
            // click, key, drag and the rest get one frame to be processed before the next line is
            // read.
            PlayerLoop.Step();
            return true;
        }

        /// <summary>What NGUI's camera does on a click: the clicked object, which needs an enabled collider, gets OnClick.</summary>
        void Click(GameObject go)
        {
            Collider collider = go.GetComponent<Collider>();
            // The exception is caught in Run and printed, so a click on an object without an
            // enabled collider only reports an error.
            if (collider == null || !collider.enabled) throw new Exception(PathOf(go) + " can't be clicked (no enabled collider)");
            UICamera.Notify(go, "OnClick", null);
        }

        /// <summary>Types into a UIInput and presses Enter, or chooses the item of that name in a UIPopupList.
        /// The path is the longest start of the line that names one.</summary>
        void Type(string rest)
        {
            string[] words = rest.Split(' ');
            // Tries the longest path first. For "Form/Name Ann Lee", the path "Form/Name Ann" is
            // tried with text "Lee", then "Form/Name" with "Ann Lee". i stops at 1, so the first
            // word is always path and the last word is always text.
            for (int i = words.Length - 1; i >= 1; i--)
            {
                UIInput input;
                UIPopupList list;
                string text = string.Join(" ", words, i, words.Length - i);
                try
                {
                    // A path that is missing or ambiguous throws here and just moves on to a
                    // shorter one.
                    GameObject go = Find(string.Join(" ", words, 0, i));
                    input = go.GetComponent<UIInput>();
                    list = go.GetComponent<UIPopupList>();
                }
                catch (Exception) { continue; }
                // A popup list wins over an input on the same object. A text not among its items
                // stops the search with an error instead of trying shorter paths.
                if (list != null)
                {
                    if (!list.items.Contains(text)) throw new Exception(text + " is not among the items of " + PathOf(list.gameObject));
                    list.value = text;
                    return;
                }
                // An object with neither component also falls through to a shorter path.
                if (input == null) continue;
                input.value = text;
                input.Submit();
                return;
            }
            // Reached when no split of the line names an input or popup list.
            throw new Exception("no input to type into in: " + rest);
        }

        /// <summary>Prints the visible UI: every active label, input and toggle with its path.</summary>
        void Show()
        {
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                UIInput input = go.GetComponent<UIInput>();
                UIToggle toggle = go.GetComponent<UIToggle>();
                UILabel label = go.GetComponent<UILabel>();
                if (input != null) m_Out.WriteLine(PathOf(go) + " [input] " + input.value);
                if (toggle != null) m_Out.WriteLine(PathOf(go) + " [toggle] " + (toggle.value ? "on" : "off"));
                // An input's own label would repeat its value, so only labels that are not that
                // input's label are printed. One object can print several lines.
                if (label != null && (input == null || input.label != label)) m_Out.WriteLine(PathOf(go) + " [label] " + label.text);
            }
        }

        void Tree(string path)
        {
            // With no path, the whole scene is printed from a copy of the root list; otherwise
            // just the subtree of the found object.
            if (path.Length == 0)
                foreach (GameObject root in PlayerLoop.Roots.ToArray()) Print(root, 0);
            else Print(Find(path), 0);
        }

        void Print(GameObject go, int depth)
        {
            // Inactive objects are left out along with all their children.
            if (!go.activeInHierarchy) return;
            Transform t = go.transform;
            string rotation = V(t.localEulerAngles);
            Camera camera = go.GetComponent<Camera>();
            // Each level indents by two spaces, and numbers show at most two decimals. A rotation
            // is left out when it prints as (0, 0, 0), and cameras add their field of view.
            m_Out.WriteLine(new string(' ', depth * 2) + go.name + " " + V(t.localPosition) + " scale" + V(t.localScale)
                + (rotation == "(0, 0, 0)" ? "" : " rot" + rotation)
                + (camera == null ? "" : string.Format(CultureInfo.InvariantCulture, " fov({0:0.##})", camera.fieldOfView)));
            foreach (Transform child in t) Print(child.gameObject, depth + 1);
        }

        /// <summary>The n-th number of a command's arguments.</summary>
        static float Number(string rest, int n)
        {
            // Arguments are split on runs of spaces. A missing n-th number throws and Run reports
            // it; for example, "drag 10" has no second number.
            return float.Parse(rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[n], CultureInfo.InvariantCulture);
        }

        static string V(Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
        }

        /// <summary>The full path of an object, with [n] where siblings share its name.</summary>
        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            // Walks from the object up to its root, inserting each segment at the front so the
            // root comes first.
            for (Transform t = go.transform; t != null; t = t.parent) parts.Insert(0, Segment(t));
            return string.Join("/", parts);
        }

        static string Segment(Transform t)
        {
            // Root objects are compared against PlayerLoop.Roots, the rest against their parent's
            // children.
            IEnumerable<Transform> siblings = t.parent == null
                ? PlayerLoop.Roots.Select(r => r.transform)
                : t.parent.Cast<Transform>();
            // Only active siblings count, so an inactive twin does not add an index.
            List<Transform> same = siblings.Where(s => s.gameObject.activeInHierarchy && s.name == t.name).ToList();
            // The index is 1-based among same-named active siblings: the second of three "Item"
            // children is "Item[2]", while a lone one stays "Item".
            return same.Count > 1 ? t.name + "[" + (same.IndexOf(t) + 1) + "]" : t.name;
        }

        /// <summary>Finds an active object by full path or by a unique end of its path.</summary>
        public static GameObject Find(string path)
        {
            // Leading and trailing slashes are dropped, so "/Root/Item" and "Root/Item/" both give
            // two segments.
            string[] want = path.Trim('/').Split('/');
            var found = new List<GameObject>();
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                string[] have = PathOf(go).Split('/');
                if (have.Length < want.Length) continue;
                bool match = true;
                // Segments are compared from the end backwards, so "Item" matches any active
                // object whose last segment is Item.
                for (int i = 1; i <= want.Length && match; i++)
                    match = SegmentMatches(have[have.Length - i], want[want.Length - i]);
                if (match)
                {
                    // A match with as many segments as the object's full path is returned at once,
                    // ahead of any suffix matches.
                    if (have.Length == want.Length) return go;
                    found.Add(go);
                }
            }
            // Otherwise the suffix must match exactly one object; the ambiguity error lists at
            // most five of the candidates.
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
