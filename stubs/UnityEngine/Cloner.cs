// Stand-in for the engine's Instantiate: a deep copy of an object's hierarchy with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        // Marks a reference that is not copied (a placeholder outside the copied hierarchy): the clone gets its own.
        private static readonly object Skip = new object();

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).owner;
            if (srcGo == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(srcGo, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);

            Transform rt = root.transform;
            if (parent != null)
            {
                rt.parentTransform = parent;
                parent.children.Add(rt);
            }
            else
            {
                rt.localPos = srcGo.transform.position;
                rt.localRot = srcGo.transform.rotation;
            }
            foreach (KeyValuePair<Component, Component> p in pairs) Placeholders.FillFields(p.Value);
            if (root.activeInHierarchy) Lifecycle.ActivationChanged(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.activeSelfValue = src.activeSelfValue;
            go.IsPlaceholder = src.IsPlaceholder;
            go.fromPrefabFile = src.fromPrefabFile;
            Transform st = src.transform, dt = go.transform;
            dt.localPos = st.localPos;
            dt.localRot = st.localRot;
            dt.localScl = st.localScl;
            ((RectTransform)dt).size = ((RectTransform)st).size;
            map[src] = go;
            map[st] = dt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = Engine.CreateComponent(go, c.GetType());
                if (c is Behaviour) ((Behaviour)nc).enabledSelf = ((Behaviour)c).enabledSelf;
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in st.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.parentTransform = dt;
                dt.children.Add(cc.transform);
            }
            return go;
        }

        // Engine components copy their whole state; game scripts copy their serialized fields.
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Type type = src.GetType();
            if (Placeholders.IsUnityNamespace(type))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly) continue;
                        object v = Copy(f.GetValue(src), map, 0, false);
                        f.SetValue(dst, v == Skip ? null : v);
                    }
                return;
            }
            foreach (FieldInfo f in Placeholders.SerializedFields(type))
            {
                object v = Copy(f.GetValue(src), map, 0, true);
                if (v != Skip) f.SetValue(dst, v);
                else if (!f.FieldType.IsValueType) f.SetValue(dst, null);
            }
            Placeholders.CopyKeptNull(src, dst);
        }

        private static object Copy(object v, Dictionary<Object, Object> map, int depth, bool deep)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped)) return mapped;
                GameObject go = o as GameObject ?? (o is Component ? ((Component)o).owner : null);
                // A reference to a placeholder outside the copied hierarchy is not carried into
                // the clone. Unity copies references to outside objects unchanged.
                if (go != null && go.IsPlaceholder) return Skip;
                return o;
            }
            if (!deep || depth > 10) return v;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            Array arr = v as Array;
            if (arr != null && arr.Rank == 1)
            {
                Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e = Copy(arr.GetValue(i), map, depth + 1, true);
                    na.SetValue(e == Skip ? null : e, i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e = Copy(item, map, depth + 1, true);
                    nl.Add(e == Skip ? null : e);
                }
                return nl;
            }
            if (Placeholders.IsSerializableClass(t))
            {
                object n = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in Placeholders.SerializedFields(t))
                {
                    object e = Copy(f.GetValue(v), map, depth + 1, true);
                    f.SetValue(n, e == Skip ? null : e);
                }
                return n;
            }
            return v;
        }
    }
}
