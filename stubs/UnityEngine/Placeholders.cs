// Stand-in for the engine's scene and prefab data: blank placeholder objects where the inspector or a scene would have put one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        private const int MaxDepth = 3;
        private static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();

        // An engine component type (assembly Stubs, namespace UnityEngine...) that can be added blank.
        internal static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(GameObject).Assembly && IsUnityNamespace(t)
                && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        internal static bool IsUnityNamespace(Type t)
        {
            return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.", StringComparison.Ordinal));
        }

        private static GameObject NewObject(string name, bool asset)
        {
            GameObject go = new GameObject(name, asset);
            go.IsPlaceholder = true;
            return go;
        }

        private static GameObject NewObject(string name, bool asset, GameObject forObject)
        {
            GameObject go = NewObject(name, asset);
            go.placeholderFor = forObject;
            return go;
        }

        // GameObject.Find of a name no object has.
        internal static GameObject RootObject(string name)
        {
            return NewObject(name, false);
        }

        // Transform.Find of a name or "a/b" path no object has: the missing children are made as placeholders.
        internal static Transform ChildPath(Transform parent, string path)
        {
            Transform cur = parent;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = cur.FindChild(part);
                if (next == null)
                {
                    GameObject go = NewObject(part, false);
                    go.transform.SetParent(cur, false);
                    next = go.transform;
                }
                cur = next;
            }
            return cur;
        }

        // The fields the engine serializes: public or [SerializeField], non-static, not readonly, declared on the type or its bases.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (serializedFields)
            {
                FieldInfo[] result;
                if (serializedFields.TryGetValue(type, out result)) return result;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object) && !(t.Assembly == typeof(GameObject).Assembly && IsUnityNamespace(t)); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                    }
                }
                result = list.ToArray();
                serializedFields[type] = result;
                return result;
            }
        }

        // Fields a prefab file set to null on purpose ("name=null"): they stay null, in its copies too.
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>> keptNull =
            new System.Runtime.CompilerServices.ConditionalWeakTable<object, HashSet<string>>();

        internal static void KeepNull(object c, string field)
        {
            keptNull.GetOrCreateValue(c).Add(field);
        }

        internal static void CopyKeptNull(object src, object dst)
        {
            HashSet<string> fields;
            if (keptNull.TryGetValue(src, out fields)) keptNull.GetOrCreateValue(dst).UnionWith(fields);
        }

        private static bool IsKeptNull(object c, string field)
        {
            HashSet<string> fields;
            return keptNull.TryGetValue(c, out fields) && fields.Contains(field);
        }

        // A component was added: its still-null serialized fields get blank placeholders.
        internal static void FillFields(Component c)
        {
            FillFields(c, 0, new HashSet<Type>());
        }

        private static void FillFields(Component c, int depth, HashSet<Type> inProgress)
        {
            if (IsUnityNamespace(c.GetType())) return;
            bool asset = c.owner != null && !c.owner.InScene;
            GameObject forObject = c.owner == null ? null : c.owner.placeholderFor ?? c.owner;
            inProgress.Add(c.GetType());
            Fill(c, c.GetType(), depth, inProgress, asset, forObject, depth == 0 && c.owner != null && !c.owner.IsPlaceholder ? c.owner : null);
            inProgress.Remove(c.GetType());
        }

        private static void Fill(object target, Type type, int depth, HashSet<Type> inProgress, bool asset, GameObject forObject, GameObject self = null)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (f.FieldType.IsValueType) continue;
                object value = f.GetValue(target);
                if (value != null || IsKeptNull(target, f.Name)) continue;
                object blank;
                try
                {
                    blank = self == null ? null : Wired(self, f.FieldType, f.Name);
                    if (blank == null) blank = Blank(f.FieldType, f.Name, depth, inProgress, asset, forObject);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Placeholder for " + type.Name + "." + f.Name + " failed: " + e.Message);
                    continue;
                }
                if (blank != null) f.SetValue(target, blank);
            }
        }

        // What the scene or prefab would have wired the field to, from the objects that exist: a game script of the
        // field's type on the same object, then below it, then anywhere under its root; for a GameObject or an engine
        // component, an object of the field's name below the script's object, then under the root (with that component). Else null.
        private static object Wired(GameObject self, Type ft, string name)
        {
            if (!typeof(Component).IsAssignableFrom(ft) && ft != typeof(GameObject)) return null;
            GameObject root = self.transform.root.gameObject;
            if (typeof(MonoBehaviour).IsAssignableFrom(ft) && !IsUnityNamespace(ft))
            {
                foreach (GameObject top in new[] { self, root })
                    foreach (Component c in top.GetComponentsInChildren<Component>(true))
                        if (ft.IsInstanceOfType(c) && !IsPlaceholderObject(c.owner)) return c;
                return null;
            }
            List<GameObject> tree = new List<GameObject>();
            Engine.Collect(self, tree);
            Engine.Collect(root, tree);
            foreach (GameObject go in tree)
            {
                if (go.name != name || IsPlaceholderObject(go)) continue;
                if (ft == typeof(GameObject)) return go;
                foreach (Component c in go.components)
                    if (ft.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        private static bool IsPlaceholderObject(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parentTransform)
                if (t.gameObject.IsPlaceholder) return true;
            return false;
        }

        private static object Blank(Type ft, string name, int depth, HashSet<Type> inProgress, bool asset, GameObject forObject)
        {
            if (ft == typeof(string)) return "";
            if (ft == typeof(GameObject)) return NewObject(name, asset, forObject);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (typeof(Transform).IsAssignableFrom(ft)) return NewObject(name, asset, forObject).transform;
                if (IsEngineType(ft)) return NewObject(name, asset, forObject).AddComponent(ft);
                if (ft.IsAbstract || IsUnityNamespace(ft) || !typeof(MonoBehaviour).IsAssignableFrom(ft)) return null;
                if (depth >= MaxDepth || inProgress.Contains(ft)) return null;
                // A game script: on an inactive object, so that its lifecycle does not run.
                GameObject go = NewObject(name, asset, forObject);
                go.activeSelfValue = false;
                Component c = Engine.CreateComponent(go, ft);
                FillFields(c, depth + 1, inProgress);
                return c;
            }
            if (ft == typeof(AnimationCurve)) return AnimationCurve.Constant(1f);
            if (typeof(Object).IsAssignableFrom(ft)) return Assets.Blank(ft, name);
            if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (IsSerializableClass(ft))
            {
                if (depth >= MaxDepth || inProgress.Contains(ft)) return null;
                object o = Activator.CreateInstance(ft, true);
                inProgress.Add(ft);
                Fill(o, ft, depth + 1, inProgress, asset, forObject);
                inProgress.Remove(ft);
                return o;
            }
            return null;
        }

        // A plain [Serializable] class of the game (not a library or system type), which the engine would create.
        internal static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || !t.IsSerializable || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (typeof(Object).IsAssignableFrom(t) || t.IsGenericType) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)) return false;
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
    }
}
