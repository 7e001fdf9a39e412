// Stand-in for the engine's coroutine and Invoke scheduler, and the yield instructions it understands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine; yielding it waits until it has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;

        internal Coroutine()
        {
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || owner.owner == null || !owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.methodName = methodName;
            co.stack.Push(routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until its next yield, and notes what it waits for.
        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = y;
                co.yieldFrame = Time.frameCountValue;
                WaitForSeconds wait = y as WaitForSeconds;
                if (wait != null) co.resumeAt = Time.timeValue + wait.seconds;
                return;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            co.waitingFor = null;
            co.stack.Clear();
            running.Remove(co);
        }

        private static bool Ready(Coroutine co)
        {
            // Whatever it waits for, a coroutine resumes in a later frame than the one it yielded in.
            if (co.yieldFrame >= Time.frameCountValue) return false;
            object w = co.waitingFor;
            if (w is WaitForSeconds) return Time.timeValue + 1e-5f >= co.resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WWW) return ((WWW)w).isDone;
            // A yield Unity ties to the physics step resumes here in the next frame's pass
            // instead.
            return true;
        }

        // Resumes the coroutines whose wait is over: the frame's pass, or the end-of-frame pass.
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed)
                {
                    Finish(co);
                    continue;
                }
                if ((co.waitingFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && !Ready(co)) continue;
                co.waitingFor = null;
                Advance(co);
            }
        }

        internal static void StopByName(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.owner == owner && co.methodName == methodName) Finish(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co);
        }

        internal static void Clear()
        {
            foreach (Coroutine co in running.ToArray()) Finish(co);
            running.Clear();
        }
    }

    // Invoke / InvokeRepeating by method name.
    internal static class Invokes
    {
        private sealed class Entry
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal float due;
            internal float repeatRate;
            internal bool cancelled;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            Entry e = new Entry();
            e.owner = owner;
            e.methodName = methodName;
            e.due = Time.timeValue + Math.Max(0f, time);
            e.repeatRate = repeatRate;
            entries.Add(e);
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in entries.ToArray())
            {
                if (!ReferenceEquals(e.owner, owner) || (methodName != null && e.methodName != methodName)) continue;
                e.cancelled = true;
                entries.Remove(e);
            }
        }

        internal static void CancelAll(MonoBehaviour owner)
        {
            Cancel(owner, null);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in entries)
                if (ReferenceEquals(e.owner, owner) && e.methodName == methodName) return true;
            return false;
        }

        internal static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.cancelled || e.due > Time.timeValue + 1e-5f) continue;
                if (e.owner.destroyed)
                {
                    entries.Remove(e);
                    continue;
                }
                if (e.repeatRate > 0f) e.due += e.repeatRate;
                else entries.Remove(e);
                MethodInfo m = Messages.FindMethod(e.owner.GetType(), e.methodName, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
                    continue;
                }
                Messages.Call(e.owner, m, null);
            }
        }

        internal static void Clear()
        {
            entries.Clear();
        }
    }
}
