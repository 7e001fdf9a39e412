// Not an engine API: the host-facing control of the engine stand-in (frames, scenes, Resources folder, PlayerPrefs file, input, contacts).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Queue<Action> posted = new Queue<Action>();
        private static string playerPrefsFile;

        // The folder Resources.Load reads (Game.csproj copies src/Resources next to the build).
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Every exception a message method, coroutine or Invoke threw (each is also logged as an error).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Where Debug output goes: (level, message). The default writes to the console.
        public static Action<string, string> Log = (level, message) => Console.Out.WriteLine("[" + level + "] " + message);

        // Plays the device's part for AndroidJavaClass.CallStatic<T>: (class, method, args) to the answer; null = none.
        public static Func<string, string, object[], object> AndroidAnswer;

        // Set by Application.Quit.
        public static bool QuitRequested;

        // The name of the scene last loaded (null before any).
        public static string CurrentScene { get; internal set; }

        // The file PlayerPrefs keeps its keys in (null = memory only); setting it loads the file.
        public static string PlayerPrefsFile
        {
            get { return playerPrefsFile; }
            set
            {
                playerPrefsFile = value;
                PlayerPrefs.LoadFrom(value);
            }
        }

        // Raised once a frame after Update (for the library stand-ins that move with the frames).
        internal static event Action FrameUpdate;

        // Raised after each physics step, where the engine reports contacts: whoever plays the physics engine's
        // part may deliver them here (Collide/Trigger), before the frame's Update sees the bodies' new positions.
        public static event Action AfterPhysicsStep;

        // Raised by Reset (for the library stand-ins that keep state).
        internal static event Action Resetting;

        // What the engine would start in the named scene: the build makes its root objects and scripts.
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static Action SceneBuilder(string name)
        {
            Action build;
            return scenes.TryGetValue(name, out build) ? build : null;
        }

        // Back to an empty engine: every object destroyed (also DontDestroyOnLoad ones), no coroutines, invokes,
        // time, input or caught exceptions; PlayerPrefs fresh (reloaded from its file when one is set). Scenes stay registered.
        public static void Reset()
        {
            Engine.DestroyAll();
            Coroutines.Clear();
            Invokes.Clear();
            Lifecycle.ClearDeferred();
            SceneManager.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Clear();
            Screen.Reset();
            lock (posted) posted.Clear();
            lock (Exceptions) Exceptions.Clear();
            QuitRequested = false;
            AndroidAnswer = null;
            CurrentScene = null;
            PlayerPrefs.LoadFrom(playerPrefsFile);
            Action r = Resetting;
            if (r != null) r();
        }

        // One frame of dt seconds.
        public static void Step(float dt = 1f / 30)
        {
            Engine.Step(dt);
        }

        // Frames of dt for the given (unscaled) seconds.
        public static void RunFor(float seconds, float dt = 1f / 30)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++) Engine.Step(dt);
        }

        // Frames of dt until done() holds (true) or maxSeconds have passed (false).
        public static bool RunUntil(Func<bool> done, float maxSeconds, float dt = 1f / 30)
        {
            float elapsed = 0f;
            while (true)
            {
                if (done()) return true;
                if (elapsed >= maxSeconds) return false;
                Engine.Step(dt);
                elapsed += dt;
            }
        }

        // Saves PlayerPrefs, as the engine does when the player closes.
        public static void Shutdown()
        {
            PlayerPrefs.Save();
        }

        // The mouse for this frame: position and whether button 0 is held (down/up follow from the last state).
        public static void SetMouse(Vector3 position, bool down)
        {
            Input.SetMouse(position, down);
        }

        // A key pressed this frame.
        public static void SetKeyDown(KeyCode key)
        {
            Input.SetKeyDown(key);
        }

        // The touches of this frame.
        public static void SetTouches(params Touch[] touches)
        {
            Input.SetTouches(touches);
        }

        // A touch for SetTouches.
        public static Touch MakeTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            return new Touch(fingerId, position, phase);
        }

        // An input axis value, kept until changed.
        public static void SetAxis(string axisName, float value)
        {
            Input.SetAxis(axisName, value);
        }

        // Delivers a contact: OnCollisionEnter(Collision) to every script of target that declares it.
        public static void Collide(GameObject target, GameObject other, Vector3 point)
        {
            Collision collision = new Collision(other, other == null ? null : other.GetComponent<Collider>(), point);
            Send(target, "OnCollisionEnter", collision);
        }

        // Delivers a trigger contact: OnTriggerEnter(Collider) to every script of target that declares it.
        public static void Trigger(GameObject target, Collider other)
        {
            Send(target, "OnTriggerEnter", other);
        }

        private static void Send(GameObject target, string message, object arg)
        {
            if (target == null || !target.activeInHierarchy) return;
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                System.Reflection.MethodInfo m = Messages.Get(c.GetType(), message);
                if (m == null) continue;
                Messages.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
        }

        // Runs the action on the engine's thread at the start of the next frame (for library stand-ins).
        internal static void Post(Action action)
        {
            lock (posted) posted.Enqueue(action);
        }

        // Runs the action in one frame, where the engine delivers a tap or a device message (what it destroys goes at
        // the frame's end, as in the engine); its exception is caught as the engine's.
        public static void InFrame(Action action)
        {
            Post(action);
            Step();
        }

        internal static void RunPosted()
        {
            while (true)
            {
                Action a;
                lock (posted)
                {
                    if (posted.Count == 0) return;
                    a = posted.Dequeue();
                }
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void RaiseAfterPhysicsStep()
        {
            Action a = AfterPhysicsStep;
            if (a == null) return;
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void RaiseFrameUpdate()
        {
            Action a = FrameUpdate;
            if (a == null) return;
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Write(string level, object message)
        {
            Action<string, string> log = Log;
            if (log != null) log(level, message == null ? "Null" : message.ToString());
        }
    }
}
