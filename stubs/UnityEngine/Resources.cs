// Stand-in for UnityEngine.Resources: text assets read from EngineHost.ResourcesPath, blank art, prefabs built from prefab files.
//
// Prefab file format (a prefab at path P is the file "P" or "P.prefab.txt" under the resources folder):
//   one line per object:   path: TypeName, TypeName
//   path "." is the root, "a/b" a named child (children are made when missing, in the order they appear);
//   each TypeName is a component added to that object, looked up in all loaded assemblies by full name
//   (game scripts in the global namespace: "GameController"; engine parts: "UnityEngine.UI.Image", or short "Image");
//   "#" starts a comment; blank lines are skipped. A line "path:" with no types just makes the object.
//   A path part "name[n]" is the n-th (from 0) child of that name, for objects that share a name;
//   an entry "tag=T" in the type list sets the object's tag.
//   "TypeName(name=value; name=value)" also sets the component's fields or properties as the inspector does
//   (numbers, bools, strings, enum member names, vectors "x y z"; "null" keeps a reference field empty, with no placeholder;
//   "@a/b" is the prefab's own object at that path, or its component of the field's type).
//   A list or array field takes "[v, v, ...]" (each v any of the above, e.g. "[@head, @body]"), and a field of a
//   [Serializable] class takes "{name=value; name=value}" (e.g. "childTargetParams=[{maxScore=10}, {maxScore=12}]").
//   An AnimationCurve field takes its keys "[time value, time value, ...]" (e.g. "curveMove=[0 0, 0.5 1, 1 0]"), as the
//   inspector's curve editor sets them; the stand-in's curve is linear between its keys.
//   As the inspector wires a prefab's own parts: once the file is read, a game-script field that still
//   holds a blank placeholder is pointed at the prefab's own component of that type, if it has one
//   (on the same object first, else the first in the prefab). A component the game's code adds at run time
//   to a copy of a prefab file gets default fields, as in the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + (systemTypeInstance == null ? "" : systemTypeInstance.FullName);
            Object cached;
            if (cache.TryGetValue(key, out cached) && !Object.IsNull(cached)) return cached;
            Object result = LoadUncached(path, systemTypeInstance);
            if (result != null) cache[key] = result;
            return result;
        }

        private static Object LoadUncached(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == null || type == typeof(TextAsset) || type == typeof(Object))
            {
                string text = FindFile(path, ".json", ".txt", ".bytes");
                if (text != null || (type == null && path.StartsWith("Conf/", StringComparison.Ordinal)) || type == typeof(TextAsset))
                {
                    if (text == null) return null;
                    TextAsset asset = new TextAsset(File.ReadAllText(text));
                    asset.name = name;
                    return asset;
                }
            }
            if (type != null && type != typeof(GameObject) && type != typeof(Object))
                return Assets.Blank(type, name);
            return LoadPrefab(path, name);
        }

        private static string FindFile(string path, params string[] extensions)
        {
            string root = EngineHost.ResourcesPath;
            if (root == null) return null;
            foreach (string ext in extensions)
            {
                string f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        // A template (not in the scene, never running) built from the prefab file, else a blank placeholder.
        private static GameObject LoadPrefab(string path, string name)
        {
            GameObject root = new GameObject(name, true);
            string file = null;
            if (EngineHost.ResourcesPath != null)
            {
                foreach (string candidate in new[] { path, path + ".prefab.txt" })
                {
                    string f = Path.Combine(EngineHost.ResourcesPath, candidate);
                    if (File.Exists(f))
                    {
                        file = f;
                        break;
                    }
                }
            }
            if (file == null)
            {
                root.IsPlaceholder = true;
                return root;
            }
            int lineNo = 0;
            List<Action<Transform>> references = new List<Action<Transform>>();
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                line = line.Trim();
                if (line.Length == 0) continue;
                int colon = line.IndexOf(':');
                string objPath = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                string types = colon < 0 ? "" : line.Substring(colon + 1);
                Transform target = root.transform;
                if (objPath != "." && objPath.Length > 0)
                {
                    foreach (string part in objPath.Split('/'))
                    {
                        if (part.Length == 0 || part == ".") continue;
                        target = PrefabChild(target, part);
                    }
                }
                foreach (string t in SplitEntries(types))
                {
                    string typeName = t.Trim();
                    string settings = null;
                    int paren = typeName.IndexOf('(');
                    if (paren > 0 && typeName.EndsWith(")", StringComparison.Ordinal))
                    {
                        settings = typeName.Substring(paren + 1, typeName.Length - paren - 2);
                        typeName = typeName.Substring(0, paren).Trim();
                    }
                    if (typeName.Length == 0) continue;
                    if (typeName.StartsWith("tag=", StringComparison.Ordinal))
                    {
                        target.gameObject.tag = typeName.Substring(4).Trim();
                        continue;
                    }
                    Type ct = FindType(typeName);
                    if (ct == null || !typeof(Component).IsAssignableFrom(ct))
                    {
                        Debug.LogError(file + ":" + lineNo + ": no component type '" + typeName + "'");
                        continue;
                    }
                    Component added = target.gameObject.AddComponent(ct);
                    if (settings != null) Apply(added, settings, file + ":" + lineNo, references);
                }
            }
            foreach (Action<Transform> reference in references) reference(root.transform);
            WireOwnParts(root);
            MarkFromFile(root);
            return root;
        }

        // The entries of a type list (or of a list value, or the settings at ';'): split outside brackets.
        private static List<string> SplitEntries(string types, char separator = ',')
        {
            List<string> entries = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i] == '(' || types[i] == '[' || types[i] == '{') depth++;
                else if (types[i] == ')' || types[i] == ']' || types[i] == '}') depth--;
                else if (types[i] == separator && depth == 0)
                {
                    entries.Add(types.Substring(start, i - start));
                    start = i + 1;
                }
            }
            entries.Add(types.Substring(start));
            return entries;
        }

        // "name=value; name=value" set on a component's fields or properties, as the inspector would.
        private static void Apply(object c, string settings, string where, List<Action<Transform>> references)
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            foreach (string pair in SplitEntries(settings, ';'))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0) continue;
                string name = pair.Substring(0, eq).Trim();
                string text = pair.Substring(eq + 1).Trim();
                System.Reflection.FieldInfo f = null;
                System.Reflection.PropertyInfo p = null;
                for (Type t = c.GetType(); t != null && f == null && p == null; t = t.BaseType)
                {
                    f = t.GetField(name, flags | System.Reflection.BindingFlags.DeclaredOnly);
                    if (f == null) p = t.GetProperty(name, flags | System.Reflection.BindingFlags.DeclaredOnly);
                }
                Type vt = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
                if (vt == null)
                {
                    Debug.LogError(where + ": no field '" + name + "' on " + c.GetType().Name);
                    continue;
                }
                System.Reflection.FieldInfo rf = f;
                System.Reflection.PropertyInfo rp = p;
                Action<object> set = v => { if (rf != null) rf.SetValue(c, v); else rp.SetValue(c, v); };
                if (text.StartsWith("@", StringComparison.Ordinal))
                {
                    Reference(vt, text, where + " (" + name + ")", references, set);
                    continue;
                }
                object value = Parse(vt, text, where, references);
                if (value == null && c is Component) Placeholders.KeepNull(c, name);
                set(value);
            }
        }

        // A value of type vt written in a prefab file (see the header).
        private static object Parse(Type vt, string text, string where, List<Action<Transform>> references)
        {
            if (vt == typeof(AnimationCurve)) return ParseCurve(text);
            if (text.StartsWith("[", StringComparison.Ordinal) && text.EndsWith("]", StringComparison.Ordinal))
            {
                Type et = vt.IsArray ? vt.GetElementType() : vt.GetGenericArguments()[0];
                List<string> items = SplitEntries(text.Substring(1, text.Length - 2));
                if (items.Count == 1 && items[0].Trim().Length == 0) items.Clear();
                System.Collections.IList list = vt.IsArray ? Array.CreateInstance(et, items.Count) : (System.Collections.IList)Activator.CreateInstance(vt);
                for (int i = 0; i < items.Count; i++)
                {
                    string item = items[i].Trim();
                    int n = i;
                    object v = item.StartsWith("@", StringComparison.Ordinal) ? null : Parse(et, item, where, references);
                    if (vt.IsArray) list[i] = v;
                    else list.Add(v);
                    if (v == null && item.StartsWith("@", StringComparison.Ordinal)) Reference(et, item, where, references, o => list[n] = o);
                }
                return list;
            }
            if (text.StartsWith("{", StringComparison.Ordinal) && text.EndsWith("}", StringComparison.Ordinal))
            {
                object o = Activator.CreateInstance(vt, true);
                Apply(o, text.Substring(1, text.Length - 2), where, references);
                return o;
            }
            return text == "null" && !vt.IsValueType ? null
                : vt.IsEnum ? Enum.Parse(vt, text)
                : vt == typeof(Vector3) ? ParseVector3(text)
                : Convert.ChangeType(text, vt, System.Globalization.CultureInfo.InvariantCulture);
        }

        // "@a/b": the prefab's own object at that path (or its component of type vt), set once the file is read.
        private static void Reference(Type vt, string text, string where, List<Action<Transform>> references, Action<object> set)
        {
            string refPath = text.Substring(1);
            references.Add(root =>
            {
                Transform t = refPath == "." ? root : root.Find(refPath);
                object target = t == null ? null : vt == typeof(GameObject) ? (object)t.gameObject : t.GetComponent(vt);
                if (target == null) Debug.LogError(where + ": nothing at '" + refPath + "'");
                else set(target);
            });
        }

        // "x y z" (a position on the Transform, e.g. "Transform(localPosition=3.5 0 0)").
        private static object ParseVector3(string text)
        {
            string[] p = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
            return new Vector3(float.Parse(p[0], ci), float.Parse(p[1], ci), float.Parse(p[2], ci));
        }

        // "[t v, t v, ...]": a curve through those keys.
        private static AnimationCurve ParseCurve(string text)
        {
            List<(float, float)> keys = new List<(float, float)>();
            foreach (string key in SplitEntries(text.Trim('[', ']')))
            {
                Vector3 tv = (Vector3)ParseVector3(key + " 0");
                keys.Add((tv.x, tv.y));
            }
            return AnimationCurve.FromKeys(keys.ToArray());
        }

        // The named child of a prefab file's path part ("name" or "name[n]"), made when missing.
        private static Transform PrefabChild(Transform parent, string part)
        {
            int n = 0;
            int open = part.IndexOf('[');
            if (open > 0 && part.EndsWith("]", StringComparison.Ordinal))
            {
                n = int.Parse(part.Substring(open + 1, part.Length - open - 2));
                part = part.Substring(0, open);
            }
            int seen = 0;
            foreach (Transform c in parent.children)
                if (c.gameObject.name == part && seen++ == n) return c;
            Transform made = null;
            for (; seen <= n; seen++)
            {
                GameObject child = new GameObject(part);
                child.transform.SetParent(parent, false);
                made = child.transform;
            }
            return made;
        }

        // Game-script fields left with a blank placeholder get the prefab's own component of their type.
        private static void WireOwnParts(GameObject root)
        {
            List<Component> all = new List<Component>();
            Collect(root, all);
            foreach (Component c in all)
            {
                if (!(c is MonoBehaviour) || Placeholders.IsUnityNamespace(c.GetType())) continue;
                foreach (System.Reflection.FieldInfo f in Placeholders.SerializedFields(c.GetType()))
                {
                    if (!typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) continue;
                    Component cur = f.GetValue(c) as Component;
                    if (cur != null && !(cur.owner != null && cur.owner.IsPlaceholder)) continue;
                    Component own = c.owner.GetComponent(f.FieldType);
                    if (own == null)
                        foreach (Component o in all)
                            if (f.FieldType.IsInstanceOfType(o)) { own = o; break; }
                    if (own != null && own != c) f.SetValue(c, own);
                }
            }
        }

        private static void MarkFromFile(GameObject go)
        {
            go.fromPrefabFile = true;
            foreach (Transform child in go.transform.children) MarkFromFile(child.gameObject);
        }

        private static void Collect(GameObject go, List<Component> into)
        {
            into.AddRange(go.components);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
        }

        private static Type FindType(string typeName)
        {
            Type found;
            lock (typeCache)
            {
                if (typeCache.TryGetValue(typeName, out found)) return found;
                // The assemblies of this load context first (a host may load the game more than once).
                List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>(
                    System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies);
                assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
                foreach (System.Reflection.Assembly a in assemblies)
                {
                    found = a.GetType(typeName, false);
                    if (found == null)
                        foreach (string ns in new[] { "UnityEngine.", "UnityEngine.UI." })
                            if ((found = a.GetType(ns + typeName, false)) != null) break;
                    if (found != null) break;
                }
                typeCache[typeName] = found;
                return found;
            }
        }

        internal static void Clear()
        {
            cache.Clear();
        }
    }
}
