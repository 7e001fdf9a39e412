// Replaces BestHTTP's HTTPUpdateDelegator: a hidden MonoBehaviour whose Update raises the library's events on the main thread.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
    internal sealed class HTTPUpdateDelegator : MonoBehaviour
    {
        private static HTTPUpdateDelegator runner;

        // Filled by background threads, emptied by Update.
        private static readonly ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();

        // Makes the runner when there is none (or it was destroyed). Call from the main thread.
        internal static void CheckInstance()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("HTTP Update Delegator");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<HTTPUpdateDelegator>();
            }
        }

        // Safe from any thread.
        internal static void Post(Action action)
        {
            events.Enqueue(action);
        }

        void Update()
        {
            int n = events.Count;
            Action action;
            while (n-- > 0 && events.TryDequeue(out action))
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }
}
