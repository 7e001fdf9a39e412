// Stand-in for the engine's message calls: Awake, OnEnable, OnDisable and friends, found by reflection as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // Scene building defers Awake/OnEnable until every object of the scene exists, as the engine does.
        internal static int deferDepth;
        private static readonly List<Component> deferred = new List<Component>();

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (deferDepth > 0)
            {
                deferred.Add(c);
                return;
            }
            if (!mb.owner.activeInHierarchy) return;
            Awake(mb);
            if (mb.enabledSelf && !mb.destroyed && mb.owner.activeInHierarchy) Enable(mb);
        }

        internal static void BeginDefer()
        {
            deferDepth++;
        }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            Component[] list = deferred.ToArray();
            deferred.Clear();
            foreach (Component c in list)
            {
                MonoBehaviour mb = (MonoBehaviour)c;
                if (mb.destroyed || !mb.owner.activeInHierarchy) continue;
                if (!mb.awoken) Awake(mb);
                if (mb.enabledSelf && !mb.onEnableCalled && !mb.destroyed && mb.owner.activeInHierarchy) Enable(mb);
            }
        }

        internal static void ClearDeferred()
        {
            deferred.Clear();
            deferDepth = 0;
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.onEnableCalled || mb.destroyed) return;
            if (!mb.awoken) Awake(mb);
            if (mb.destroyed || !mb.enabledSelf || !mb.owner.activeInHierarchy) return;
            mb.onEnableCalled = true;
            Call(mb, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        // The object's activeInHierarchy changed: its subtree (down to children that are off themselves) follows.
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!go.InScene) return;
            List<GameObject> tree = new List<GameObject>();
            CollectActive(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (nowActive)
                    {
                        if (deferDepth > 0)
                        {
                            if (!deferred.Contains(mb)) deferred.Add(mb);
                            continue;
                        }
                        if (!g.activeInHierarchy) continue;
                        if (!mb.awoken) Awake(mb);
                        if (mb.enabledSelf && g.activeInHierarchy) Enable(mb);
                    }
                    else
                    {
                        if (g.activeInHierarchy) continue;
                        Disable(mb);
                        Coroutines.StopAll(mb);
                    }
                }
            }
        }

        private static void CollectActive(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue) CollectActive(child.gameObject, into);
        }

        // Calls a parameterless message on the component if its type declares it.
        internal static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.Get(mb.GetType(), message);
            if (m == null) return;
            object result = Messages.Call(mb, m, m.GetParameters().Length == 0 ? null : new object[m.GetParameters().Length]);
            // Any message that returns an IEnumerator is started as a coroutine here, Awake and
            // OnEnable included; Unity does not run Awake as a coroutine.
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !mb.destroyed) Coroutines.Start(mb, routine, null);
        }
    }

    // Reflection over the game's message methods, cached per type.
    internal static class Messages
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> byName = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The engine's message: the most-derived declaration wins; a base's shadowed one never runs.
        internal static MethodInfo Get(Type type, string message)
        {
            Dictionary<string, MethodInfo> map;
            lock (cache)
            {
                if (!cache.TryGetValue(type, out map))
                {
                    map = new Dictionary<string, MethodInfo>();
                    cache[type] = map;
                }
                MethodInfo m;
                if (map.TryGetValue(message, out m)) return m;
                m = Find(type, message, -1);
                map[message] = m;
                return m;
            }
        }

        // A method by name (Invoke, StartCoroutine, SendMessage): private and base-class ones count.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = name + "/" + parameterCount;
            lock (byName)
            {
                Dictionary<string, MethodInfo> map;
                if (!byName.TryGetValue(type, out map))
                {
                    map = new Dictionary<string, MethodInfo>();
                    byName[type] = map;
                }
                MethodInfo m;
                if (!map.TryGetValue(key, out m))
                {
                    m = Find(type, name, parameterCount);
                    map[key] = m;
                }
                return m;
            }
        }

        private static MethodInfo Find(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo best = null;
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (parameterCount >= 0 ? n != parameterCount : n > 1) continue;
                    if (best == null || n < best.GetParameters().Length) best = m;
                }
                if (best != null) return best;
            }
            return null;
        }

        // Calls the method; an exception is logged and recorded, and the frame goes on, as in the engine.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
