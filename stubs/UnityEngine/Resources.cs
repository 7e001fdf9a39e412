// Stand-in for UnityEngine.Resources: text assets read from EngineHost.ResourcesPath, blank art, prefabs built from prefab files.
//
// Prefab file format (a prefab at path P is the file "P" or "P.prefab.txt" under the resources folder):
//   one line per object:   path: TypeName, TypeName
//   path "." is the root, "a/b" a named child (children are made when missing, in the order they appear);
//   each TypeName is a component added to that object, looked up in all loaded assemblies by full name
//   (game scripts in the global namespace: "GameController"; engine parts: "UnityEngine.UI.Image", or short "Image");
//   "#" starts a comment; blank lines are skipped. A line "path:" with no types just makes the object.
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
                        Transform next = target.FindChild(part);
                        if (next == null)
                        {
                            GameObject child = new GameObject(part);
                            child.transform.SetParent(target, false);
                            next = child.transform;
                        }
                        target = next;
                    }
                }
                foreach (string t in types.Split(','))
                {
                    string typeName = t.Trim();
                    if (typeName.Length == 0) continue;
                    Type ct = FindType(typeName);
                    if (ct == null || !typeof(Component).IsAssignableFrom(ct))
                    {
                        Debug.LogError(file + ":" + lineNo + ": no component type '" + typeName + "'");
                        continue;
                    }
                    target.gameObject.AddComponent(ct);
                }
            }
            return root;
        }

        private static Type FindType(string typeName)
        {
            Type found;
            lock (typeCache)
            {
                if (typeCache.TryGetValue(typeName, out found)) return found;
                foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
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
