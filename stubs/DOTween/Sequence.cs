// Replaces DOTween's Sequence: a tween that plays other tweens by their positions on its own timeline.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        // Children in the order they were added; sorted by position when the sequence starts.
        internal readonly List<Tween> children = new List<Tween>();
        internal float lastInsertTime;

        internal Sequence()
        {
            // DOTween's default ease for sequences.
            ease = Ease.Linear;
        }

        internal void Insert(float atPosition, Tween t)
        {
            if (t == null || t.sequenceParent != null || t.killed)
                return;
            // A child's delay becomes part of its position; infinite loops play once inside a sequence.
            atPosition += t.delay;
            lastInsertTime = atPosition;
            t.sequenceParent = this;
            t.delay = 0f;
            t.autoKill = false;
            if (t.loops < 0)
                t.loops = 1;
            t.sequencedPosition = atPosition;
            float end = atPosition + t.FullDuration;
            if (end > duration)
                duration = end;
            children.Add(t);
        }

        internal override void Startup()
        {
            // Stable sort by position.
            var sorted = new List<Tween>(children);
            children.Clear();
            while (sorted.Count > 0)
            {
                int best = 0;
                for (int i = 1; i < sorted.Count; i++)
                {
                    if (sorted[i].sequencedPosition < sorted[best].sequencedPosition)
                        best = i;
                }
                children.Add(sorted[best]);
                sorted.RemoveAt(best);
            }
        }

        internal override void ApplyAt(float loopTime)
        {
            float t = loopTime;
            if (ease != Ease.Linear && duration > 0f)
                t = EaseManager.Evaluate(ease, loopTime / duration) * duration;
            for (int i = 0; i < children.Count && !killed; i++)
            {
                Tween c = children[i];
                if (t >= c.sequencedPosition)
                    c.Goto(t - c.sequencedPosition);
            }
        }

        internal override void ApplyEnd()
        {
            for (int i = 0; i < children.Count && !killed; i++)
            {
                Tween c = children[i];
                c.Goto(c.FullDuration);
            }
        }

        internal override void ResetLoop()
        {
            for (int i = children.Count - 1; i >= 0; i--)
                children[i].RewindInParent();
        }

        // True when this sequence or a sequence inside it holds a tween of this target.
        internal bool HasTarget(object t1, object t2)
        {
            foreach (Tween c in children)
            {
                if (c.target != null && (c.target == t1 || c.target == t2))
                    return true;
                Sequence s = c as Sequence;
                if (s != null && s.HasTarget(t1, t2))
                    return true;
            }
            return false;
        }
    }
}
