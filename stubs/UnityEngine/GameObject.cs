// Stand-in for UnityEngine.GameObject: an object of the scene with its parts, activation, lookups and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        // Set on prefab templates that Resources.Load gives: they are not in the scene and never run.
        internal bool isAsset;
        // Set on the blank placeholders the stand-in makes where scene data would have put an object.
        internal bool IsPlaceholder;
        // Set on the objects of a prefab file and their copies: a component the game's code adds to such an
        // object in the scene gets default fields, as in the engine (no placeholders).
        internal bool fromPrefabFile;
        // For a placeholder made for a script's field: the object of that script (it shares its DontDestroyOnLoad).
        internal GameObject placeholderFor;
        // Set by Destroy: the object is on its way out (it goes at the end of the frame).
        internal bool pendingDestroy;
        private string tagValue = "Untagged";
        private readonly RectTransform rectTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            rectTransform = new RectTransform();
            rectTransform.owner = this;
            components.Add(rectTransform);
            Engine.Register(this);
        }

        public Transform transform { get { return rectTransform; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return tagValue; }
            set { tagValue = value; }
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue || destroyed) return false;
                Transform p = rectTransform.parentTransform;
                if (p == null) return !isAsset;
                return p.gameObject.activeInHierarchy;
            }
        }

        // The object is part of the running scene (not a template that Resources.Load gave).
        internal bool InScene
        {
            get { return !transform.root.gameObject.isAsset; }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Lifecycle.ActivationChanged(this, now);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return rectTransform;
            Component c = Engine.CreateComponent(this, type);
            if (!(fromPrefabFile && InScene)) Placeholders.FillFields(c);
            Lifecycle.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (IsPlaceholder && Placeholders.IsEngineType(type)) return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return FindInChildren<T>(this, false);
        }

        private static T FindInChildren<T>(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return default(T);
            foreach (Component c in go.components)
                if (c is T && !c.destroyed) return (T)(object)c;
            foreach (Transform child in go.transform.children)
            {
                T t = FindInChildren<T>(child.gameObject, includeInactive);
                if (t != null) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            foreach (Transform child in go.transform.children)
                CollectInChildren(child.gameObject, includeInactive, found);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.SceneObjects())
                {
                    if (root.transform.parentTransform != null || root.pendingDestroy || root.name != parts[0]) continue;
                    Transform t = root.transform.FindExisting(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            else
            {
                bool seen = false;
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.pendingDestroy || go.name != name) continue;
                    if (go.activeInHierarchy) return go;
                    seen = true;
                }
                // An inactive object of that name exists: the engine answers null, as here.
                if (seen) return null;
            }
            return Placeholders.RootObject(name);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        // Calls the method on every script of the object that has it; messages do not reach inactive objects.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Messages.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
                if (m == null && value == null) m = Messages.FindMethod(c.GetType(), methodName, 1);
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
                received = true;
                Messages.Call(c, m, args);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
