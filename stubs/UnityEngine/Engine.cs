// Stand-in for the engine's player loop: the object registry, destruction and the order of one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Engine
    {
        // Every live GameObject (scene objects and Resources templates), in creation order.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // Every live MonoBehaviour, in creation order: the order the frame calls them in.
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static bool inFrame;
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
        private static float fixedAccumulator;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        // The objects of the running scene (no templates, nothing destroyed), as a snapshot.
        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>(objects.Count);
            foreach (GameObject go in objects)
                if (!go.destroyed && go.InScene) list.Add(go);
            return list;
        }

        // Makes the component and attaches it, without running any of its messages.
        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (type.IsAbstract) throw new ArgumentException("Cannot add a component of abstract type " + type.Name);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            if (c is Rigidbody) bodies.Add((Rigidbody)c);
            return c;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (Object.IsNull(obj)) return;
            if (delay > 0f)
            {
                delayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.timeValue + delay));
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy its GameObject instead.");
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.pendingDestroy) return;
                go.pendingDestroy = true;
            }
            // The engine destroys at the end of the frame; outside a frame (host, tests) it goes at once.
            if (inFrame) pendingDestroy.Add(obj);
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                if (go.activeInHierarchy)
                    foreach (GameObject g in tree)
                        foreach (Component c in g.components.ToArray())
                            if (c is MonoBehaviour) Lifecycle.Disable((MonoBehaviour)c);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Lifecycle.Call((MonoBehaviour)c, "OnDestroy");
                Transform p = go.transform.parentTransform;
                if (p != null) p.children.Remove(go.transform);
                go.transform.parentTransform = null;
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                    g.pendingDestroy = true;
                    objects.Remove(g);
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    Lifecycle.Disable(mb);
                    if (mb.awoken) Lifecycle.Call(mb, "OnDestroy");
                }
                if (comp.owner != null) comp.owner.components.Remove(comp);
                Forget(comp);
                return;
            }
            obj.destroyed = true;
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Remove(mb);
                Coroutines.StopAll(mb);
                Invokes.CancelAll(mb);
            }
            if (c is Rigidbody) bodies.Remove((Rigidbody)c);
        }

        internal static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, into);
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledSelf && !mb.owner.pendingDestroy && mb.owner.activeInHierarchy;
        }

        private static void StartPass()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && Runs(mb)) DoStart(mb);
        }

        private static void DoStart(MonoBehaviour mb)
        {
            mb.started = true;
            Lifecycle.Call(mb, "Start");
        }

        private static void UpdatePass(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!Runs(mb)) continue;
                if (!mb.started)
                {
                    DoStart(mb);
                    if (!Runs(mb)) continue;
                }
                Lifecycle.Call(mb, message);
            }
        }

        // One frame of dt seconds (unscaled), in the engine's order.
        internal static void Step(float dt)
        {
            inFrame = true;
            try
            {
                Time.frameCountValue++;
                Time.unscaledDeltaTimeValue = dt;
                Time.deltaTimeValue = dt * Time.timeScaleValue;
                Time.timeValue += Time.deltaTimeValue;
                Time.realtimeValue += dt;

                EngineHost.RunPosted();
                StartPass();

                fixedAccumulator += Time.deltaTimeValue;
                int steps = 0;
                while (Time.fixedDeltaTimeValue > 0f && fixedAccumulator >= Time.fixedDeltaTimeValue - 1e-6f && steps < 10)
                {
                    fixedAccumulator -= Time.fixedDeltaTimeValue;
                    steps++;
                    Time.inFixedStep = true;
                    try
                    {
                        UpdatePass("FixedUpdate");
                        foreach (Rigidbody rb in bodies.ToArray()) rb.Simulate(Time.fixedDeltaTimeValue);
                        EngineHost.RaiseAfterPhysicsStep();
                    }
                    finally
                    {
                        Time.inFixedStep = false;
                    }
                }
                // After ten catch-up steps in one frame the rest of the backlog is dropped, and
                // deltaTime is never clamped. Unity instead limits catch-up by
                // Time.maximumDeltaTime, which also clamps deltaTime.
                if (steps == 10) fixedAccumulator = 0f;

                UpdatePass("Update");
                Invokes.Run();
                Coroutines.Run(false);
                EngineHost.RaiseFrameUpdate();
                UpdatePass("LateUpdate");
                SceneManagement.SceneManager.ProcessLoads();
                Coroutines.Run(true);
                EndOfFrameDestroys();
                SceneManagement.SceneManager.ProcessPending();
                Input.EndFrame();
            }
            finally
            {
                inFrame = false;
            }
        }

        private static void EndOfFrameDestroys()
        {
            for (int i = delayedDestroy.Count - 1; i >= 0; i--)
            {
                if (delayedDestroy[i].Value <= Time.timeValue + 1e-5f)
                {
                    Object o = delayedDestroy[i].Key;
                    delayedDestroy.RemoveAt(i);
                    if (o is GameObject) ((GameObject)o).pendingDestroy = true;
                    pendingDestroy.Add(o);
                }
            }
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        // Destroys every object (also DontDestroyOnLoad ones and templates): for EngineHost.Reset.
        internal static void DestroyAll()
        {
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            fixedAccumulator = 0f;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            bodies.Clear();
        }
    }
}
