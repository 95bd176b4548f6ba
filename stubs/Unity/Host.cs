// Stand-in for the Unity player's driving of the engine (boot, frame loop, pointer input, quit), written for this
// project; not Unity's code. The console host (stubs/Player) and the tests drive the game through it.
using System;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        private const double FrameSeconds = 1.0 / 60.0;

        /// <summary>Calls every static [RuntimeInitializeOnLoadMethod] method of the game, then runs one frame.</summary>
        public static void Boot(Assembly game)
        {
            foreach (Type t in game.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) || m.GetParameters().Length != 0) continue;
                    try
                    {
                        m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            Frame();
        }

        /// <summary>One frame: pending Starts, Updates, end-of-frame destroys, then the clock moves on.</summary>
        public static void Frame()
        {
            SceneGraph.RunStarts();
            SceneGraph.RunUpdates();
            SceneGraph.FlushDestroys();
            Time.Advance();
        }

        /// <summary>
        /// Runs frames until that much game time has passed (at least one frame). While the game is paused
        /// (timeScale 0) it stops after as many frames as the seconds would take at normal speed.
        /// </summary>
        public static void Wait(float seconds)
        {
            double passed = 0, frames = 0;
            do
            {
                float before = Time.time;
                Frame();
                passed += Time.time - before;
                frames += FrameSeconds;
                if (Time.timeScale <= 0f && frames >= seconds - 1e-6) break;
            }
            while (passed < seconds - 1e-5);
        }

        /// <summary>A scene object by its path from a root object, inactive ones included; null when missing.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject root in SceneGraph.roots.ToArray())
            {
                if (root.destroyed || root.name != first) continue;
                if (rest == null) return root;
                Transform t = root.rectTransform.Find(rest);
                if (t != null) return t.go;
            }
            return null;
        }

        /// <summary>Pointer down, up and click on the object.</summary>
        public static void Click(GameObject target) { PointerDispatch.Click(target); }

        /// <summary>A drag from one object to another, in Unity's order of events.</summary>
        public static void Drag(GameObject from, GameObject to) { PointerDispatch.Drag(from, to); }

        /// <summary>The active objects under each root named "Canvas", one a line, 2 spaces of indent per level, each
        /// followed by the non-empty texts of its TextMeshProUGUI components.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in SceneGraph.roots.ToArray())
                if (!root.destroyed && root.active && root.name == "Canvas") Show(root, 0, sb);
            return sb.ToString();
        }

        private static void Show(GameObject g, int level, StringBuilder sb)
        {
            sb.Append(' ', level * 2).Append(g.name);
            foreach (Component c in g.components)
            {
                if (c is TMPro.TextMeshProUGUI label && !string.IsNullOrEmpty(label.text))
                {
                    sb.Append(" \"")
                      .Append(label.text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n"))
                      .Append('"');
                }
            }
            sb.Append('\n');
            foreach (Transform child in g.rectTransform.children)
                if (child.go.active) Show(child.go, level + 1, sb);
        }

        /// <summary>OnApplicationQuit to every component of every live scene object, then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            SceneGraph.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Drops every scene object at once (no messages) and the pending Starts and destroys; the clock goes back to
        /// 0 (timeScale 1); PlayerPrefs is forgotten in memory (read again from its file); Input, Social and the
        /// loaded views are reset too.
        /// </summary>
        public static void Reset()
        {
            SceneGraph.Reset();
            Time.Reset();
            PlayerPrefs.Reset();
            Social.Reset();
            Input.Reset();
            Resources.Reset();
        }
    }
}
