// Replaces DOTween's Tweener: a tween of one value from its start (read when it starts) to an end value.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly Action startup;
        // Sets the value for a progress from 0 (start) to 1 (end); 1 sets the end value exactly.
        private readonly Action<float> setter;

        internal Tweener(object target, float duration, Action startup, Action<float> setter)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.setter = setter;
            // DOTween's default ease for tweeners.
            ease = Ease.OutQuad;
        }

        private bool TargetAlive
        {
            get
            {
                UnityEngine.Object o = target as UnityEngine.Object;
                return !(target is UnityEngine.Object) || o != null;
            }
        }

        internal override void Startup()
        {
            if (TargetAlive)
                startup();
        }

        internal override void ApplyAt(float loopTime)
        {
            if (!TargetAlive)
                return;
            if (duration <= 0f)
            {
                setter(1f);
                return;
            }
            float t = loopTime / duration;
            setter(t <= 0f ? 0f : EaseManager.Evaluate(ease, t));
        }

        internal override void ApplyEnd()
        {
            if (TargetAlive)
                setter(1f);
        }

        internal override void ResetLoop()
        {
            if (TargetAlive)
                setter(0f);
        }
    }
}
