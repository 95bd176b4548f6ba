// Stand-in for the Unity engine's Resources.Load, written for this project from its calls; not Unity's code.
// Instead of Unity's prefab assets it reads this project's plain-text view files (Resources/<path>.view).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// The template read from &lt;app folder&gt;/Resources/&lt;path&gt;.view: an object outside the scene (no messages,
        /// not found) that Instantiate copies. Null when there is no such file.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab = LoadView(path);
            if (prefab == null) return null;
            // Only view files are read, so a type argument other than GameObject, Object or a
            // component on the template's root gives null. Unity could load a texture, text or
            // other asset stored at that path.
            if (prefab is T asObject) return asObject;
            return prefab.GetComponent<T>();
        }

        private static GameObject LoadView(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject cached)) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".view");
            // A malformed view file makes Load throw a FormatException naming the file and line;
            // Unity's Resources.Load of a built asset has no such failure.
            GameObject prefab = File.Exists(file) ? ViewFile.Parse(File.ReadAllText(file), file) : null;
            prefabs[path] = prefab;
            return prefab;
        }

        internal static void Reset() { prefabs.Clear(); }
    }

    /// <summary>
    /// Reads a view file: one object a line, 2 spaces of indent per level, `Name [-] [@x,y] Component
    /// Component(field=value ...) ...`; `-` = inactive, `@x,y` = localPosition, `RectTransform(...)` sets the
    /// transform. References name another object of the file by its path from the root (`.` = the root).
    /// </summary>
    internal static class ViewFile
    {
        private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        private sealed class Reference
        {
            public object Target;
            public MemberInfo Member;
            public Type Type;
            public string Path;
            public int Line;
        }

        internal static GameObject Parse(string text, string file)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            List<Reference> references = new List<Reference>();
            string[] lines = text.Split('\n');
            for (int n = 0; n < lines.Length; n++)
            {
                int lineNo = n + 1;
                string raw = lines[n].TrimEnd('\r', ' ', '\t');
                string body = raw.TrimStart(' ');
                if (body.Length == 0 || body[0] == '#') continue;
                if (body[0] == '\t') throw Error(file, lineNo, "indent with spaces, not tabs");
                int indent = raw.Length - body.Length;
                if (indent % 2 != 0) throw Error(file, lineNo, "indent is not a multiple of 2 spaces");
                int level = indent / 2;
                if (root == null && level != 0) throw Error(file, lineNo, "the first object must not be indented");
                if (root != null && level == 0) throw Error(file, lineNo, "a view file has one root object");
                if (level > stack.Count) throw Error(file, lineNo, "indented more than one level below its parent");

                List<string> tokens = Tokenize(body, file, lineNo);
                GameObject g = new GameObject(Unquote(tokens[0]), false);
                if (level == 0)
                {
                    root = g;
                }
                else
                {
                    Transform parent = stack[level - 1].rectTransform;
                    g.rectTransform.parentT = parent;
                    parent.children.Add(g.rectTransform);
                }
                stack.RemoveRange(level, stack.Count - level);
                stack.Add(g);

                HashSet<Type> listed = new HashSet<Type>();
                for (int i = 1; i < tokens.Count; i++)
                {
                    string token = tokens[i];
                    if (token == "-")
                    {
                        g.active = false;
                        continue;
                    }
                    if (token[0] == '@')
                    {
                        g.rectTransform.localPos = (Vector3)ParseValue(typeof(Vector3), token.Substring(1), file, lineNo);
                        continue;
                    }
                    int open = token.IndexOf('(');
                    string typeName = open < 0 ? token : token.Substring(0, open);
                    string args = null;
                    if (open >= 0)
                    {
                        if (token[token.Length - 1] != ')') throw Error(file, lineNo, "missing ')' after " + typeName);
                        args = token.Substring(open + 1, token.Length - open - 2);
                    }
                    object target;
                    if (typeName == "RectTransform")
                    {
                        target = g.rectTransform;
                    }
                    else
                    {
                        Type type = FindComponentType(typeName);
                        if (type == null) throw Error(file, lineNo, "no component type named " + typeName);
                        // A component that [RequireComponent] already added is the one the line names.
                        Component existing = null;
                        foreach (Component c in g.components)
                            if (c.GetType() == type) existing = c;
                        target = existing != null && !listed.Contains(type) ? existing : g.AddComponent(type);
                        listed.Add(type);
                    }
                    if (args != null)
                    {
                        foreach (string assignment in Tokenize(args, file, lineNo))
                            Assign(target, assignment, references, file, lineNo);
                    }
                }
            }
            if (root == null) throw Error(file, 1, "no object in the file");

            foreach (Reference r in references)
            {
                string path = r.Path;
                Transform t = path == "." ? root.rectTransform : root.rectTransform.Find(path);
                if (t == null || path.Length == 0) throw Error(file, r.Line, "no object at path " + r.Path);
                object value;
                // A reference names an object, so a component-typed field gets the first component
                // of that type on it; a Unity prefab can point at any one of several components of
                // the same type.
                if (r.Type == typeof(GameObject) || r.Type == typeof(Object)) value = t.go;
                else if (typeof(Component).IsAssignableFrom(r.Type)) value = t.go.GetComponent(r.Type);
                else throw Error(file, r.Line, "a " + r.Type.Name + " cannot be named in a view file");
                if (value == null) throw Error(file, r.Line, "no " + r.Type.Name + " on " + r.Path);
                SetMember(r.Target, r.Member, value);
            }
            return root;
        }

        private static void Assign(object target, string assignment, List<Reference> references, string file, int line)
        {
            int eq = assignment.IndexOf('=');
            if (eq <= 0) throw Error(file, line, "expected field=value, got " + assignment);
            string name = assignment.Substring(0, eq);
            string text = assignment.Substring(eq + 1);
            MemberInfo member = FindMember(target.GetType(), name, out Type type);
            if (member == null) throw Error(file, line, target.GetType().Name + " has no settable field or property " + name);
            if (typeof(Object).IsAssignableFrom(type))
            {
                references.Add(new Reference { Target = target, Member = member, Type = type, Path = Unquote(text), Line = line });
                return;
            }
            SetMember(target, member, ParseValue(type, text, file, line));
        }

        /// <summary>
        /// Any field that is not readonly, including private and [NonSerialized] ones, can be set
        /// here, and so can any property with a setter, even a private one, whose setter code then
        /// runs; Unity's prefabs restore only serialized fields. Values put into other members stay
        /// on the template, since Cloner copies only serialized fields into Instantiate copies.
        /// </summary>
        private static MemberInfo FindMember(Type type, string name, out Type memberType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null && !f.IsInitOnly)
                {
                    memberType = f.FieldType;
                    return f;
                }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0)
                {
                    memberType = p.PropertyType;
                    return p;
                }
            }
            memberType = null;
            return null;
        }

        private static void SetMember(object target, MemberInfo member, object value)
        {
            if (member is FieldInfo f) f.SetValue(target, value);
            else ((PropertyInfo)member).GetSetMethod(true).Invoke(target, new[] { value });
        }

        private static object ParseValue(Type type, string text, string file, int line)
        {
            try
            {
                if (type == typeof(string)) return Unquote(text);
                if (type.IsEnum) return Enum.Parse(type, text);
                if (type == typeof(bool)) return bool.Parse(text);
                if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                if (type == typeof(Vector2))
                {
                    float[] v = Floats(text, 2, 2);
                    return new Vector2(v[0], v[1]);
                }
                if (type == typeof(Vector3))
                {
                    float[] v = Floats(text, 2, 3);
                    return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
            {
                throw Error(file, line, "bad " + type.Name + " value '" + text + "'");
            }
            throw Error(file, line, "a " + type.Name + " cannot be set in a view file");
        }

        private static float[] Floats(string text, int min, int max)
        {
            string[] parts = text.Split(',');
            if (parts.Length < min || parts.Length > max) throw new FormatException();
            float[] values = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                values[i] = float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
            return values;
        }

        /// <summary>Splits at whitespace outside "quotes" and (parentheses).</summary>
        private static List<string> Tokenize(string text, string file, int line)
        {
            List<string> tokens = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    current.Append(ch);
                    if (ch == '\\' && i + 1 < text.Length) current.Append(text[++i]);
                    else if (ch == '"') quoted = false;
                    continue;
                }
                if (ch == '"') quoted = true;
                else if (ch == '(') depth++;
                else if (ch == ')') depth--;
                if (char.IsWhiteSpace(ch) && depth == 0)
                {
                    if (current.Length > 0) tokens.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(ch);
            }
            if (quoted) throw Error(file, line, "unclosed quote");
            if (depth != 0) throw Error(file, line, "unbalanced parentheses");
            if (current.Length > 0) tokens.Add(current.ToString());
            return tokens;
        }

        /// <summary>"text" with \" \\ \n escapes, or a bare word as it is.</summary>
        private static string Unquote(string text)
        {
            if (text.Length < 2 || text[0] != '"' || text[text.Length - 1] != '"') return text;
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i < text.Length - 1; i++)
            {
                char ch = text[i];
                if (ch == '\\' && i + 1 < text.Length - 1)
                {
                    char next = text[++i];
                    sb.Append(next == 'n' ? '\n' : next);
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>A non-abstract component type by its simple name, in any loaded assembly.</summary>
        private static Type FindComponentType(string name)
        {
            if (componentTypes.TryGetValue(name, out Type found)) return found;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == name && !t.IsAbstract && !t.IsGenericTypeDefinition &&
                        typeof(Component).IsAssignableFrom(t))
                    {
                        componentTypes[name] = t;
                        return t;
                    }
                }
            }
            return null;
        }

        private static FormatException Error(string file, int line, string message)
        {
            return new FormatException(file + ":" + line + ": " + message);
        }
    }
}
