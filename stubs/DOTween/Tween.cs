// Replaces DOTween's Tween: the base of tweeners and sequences, with their settings and their walk along time.
namespace DG.Tweening
{
    public abstract class Tween
    {
        // The object the tween changes (the component a shortcut was called on); null once the tween is killed.
        public object target { get; internal set; }

        internal Ease ease;
        internal bool autoKill = true;
        internal bool ignoreTimeScale;
        internal int loops = 1;
        internal float delay;
        internal TweenCallback onComplete;

        // Length of one loop, in seconds.
        internal float duration;

        internal Sequence sequenceParent;
        internal float sequencedPosition;
        internal int createdFrame;
        internal float elapsed;
        internal bool startupDone;
        internal bool completed;
        internal bool killed;
        internal int completedLoops;

        internal Tween()
        {
            TweenManager.Add(this);
        }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        // Captures the start values, the first time the tween is reached.
        internal abstract void Startup();

        // Sets the state at this time of one loop (0..duration).
        internal abstract void ApplyAt(float loopTime);

        // Sets the end state of one loop exactly.
        internal abstract void ApplyEnd();

        // Goes back to the start state for the next loop.
        internal abstract void ResetLoop();

        // Goes back to the start state, not completed, when the parent sequence starts its next loop.
        internal void RewindInParent()
        {
            if (!startupDone)
                return;
            ResetLoop();
            completed = false;
            completedLoops = 0;
        }

        // Moves the tween to pos seconds after its start (delay excluded), playing its loops, and fires
        // OnComplete when it reaches its end.
        internal void Goto(float pos)
        {
            if (completed || killed)
                return;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            if (loops >= 0 && pos >= FullDuration)
            {
                ApplyEnd();
                completed = true;
                completedLoops = loops;
                if (onComplete != null)
                    onComplete();
                return;
            }
            if (duration <= 0f)
            {
                ApplyEnd();
                return;
            }
            int loop = (int)(pos / duration);
            while (completedLoops < loop)
            {
                // Finish the loop that was running, then start the next one from the start values.
                ApplyEnd();
                ResetLoop();
                completedLoops++;
                if (killed)
                    return;
            }
            ApplyAt(pos - loop * duration);
        }

        // Stops the tween for good; with complete, it first lands on its end state.
        internal void Kill(bool complete)
        {
            if (killed)
                return;
            if (complete && !completed)
            {
                if (loops >= 0)
                    Goto(FullDuration);
                else
                    ApplyEnd();
            }
            killed = true;
            target = null;
        }
    }
}
