// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are what the host registered with EngineHost.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static string pendingScene;

        public static void LoadScene(string sceneName)
        {
            // The engine switches at the end of the frame; outside a frame (host, tests) it switches at once.
            if (Engine.inFrame) pendingScene = sceneName;
            else Switch(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.sceneName = sceneName;
            loads.Add(op);
            return op;
        }

        // End of frame: a load reaches 0.9, then activates once allowSceneActivation is true.
        internal static void ProcessLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.done) continue;
                if (op.progressValue < 0.9f)
                {
                    op.progressValue = 0.9f;
                    continue;
                }
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                Switch(op.sceneName);
                op.progressValue = 1f;
                op.done = true;
            }
        }

        internal static void ProcessPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            Switch(name);
        }

        // Destroys the scene's objects (not DontDestroyOnLoad ones) and builds the named scene.
        internal static void Switch(string sceneName)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (!go.destroyed && go.transform.parentTransform == null && !go.dontDestroyOnLoad && !KeptWithOwner(go)) Engine.DestroyNow(go);
            EngineHost.CurrentScene = sceneName;
            Action build = EngineHost.SceneBuilder(sceneName);
            if (build == null)
            {
                Debug.LogWarning("Scene '" + sceneName + "' is not registered with EngineHost: it is empty.");
                return;
            }
            Lifecycle.BeginDefer();
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Lifecycle.EndDefer();
            }
        }

        // A field placeholder stays with the object whose script it was made for, when that one is kept.
        private static bool KeptWithOwner(GameObject go)
        {
            GameObject owner = go.placeholderFor;
            return owner != null && !owner.destroyed && owner.transform.root.gameObject.dontDestroyOnLoad;
        }

        internal static void Clear()
        {
            loads.Clear();
            pendingScene = null;
        }
    }
}
