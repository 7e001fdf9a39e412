// Replaces DOTween's TweenManager and DOTweenComponent: keeps the playing tweens and, from a hidden runner
// MonoBehaviour's Update, moves them over the engine's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenManager : MonoBehaviour
    {
        private static TweenManager runner;
        private static readonly List<Tween> tweens = new List<Tween>();

        // Registers a new tween; it starts on the next frame.
        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenManager>();
            }
            t.createdFrame = Time.frameCount;
            tweens.Add(t);
        }

        void Update()
        {
            int frame = Time.frameCount;
            // Tweens made during this pass wait for the next frame.
            Tween[] playing = tweens.ToArray();
            foreach (Tween t in playing)
            {
                if (t.killed || t.sequenceParent != null || t.createdFrame == frame || t.completed)
                    continue;
                // A tween whose target object was destroyed is killed quietly, as DOTween's safe mode does.
                if (t.target is Object && (Object)t.target == null)
                {
                    t.Kill(false);
                    continue;
                }
                t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.elapsed < t.delay)
                    continue;
                t.Goto(t.elapsed - t.delay);
                if (t.completed && t.autoKill)
                    t.Kill(false);
            }
            tweens.RemoveAll(t => t.killed || t.sequenceParent != null);
        }

        // Kills the playing tweens of this target (or of its transform), and the sequences that hold them.
        internal static int KillByTarget(Component c, bool complete)
        {
            object t1 = c;
            object t2 = c.transform;
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.sequenceParent != null)
                    continue;
                bool match = t.target != null && (t.target == t1 || t.target == t2);
                Sequence s = t as Sequence;
                if (!match && s != null)
                    match = s.HasTarget(t1, t2);
                if (match)
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
