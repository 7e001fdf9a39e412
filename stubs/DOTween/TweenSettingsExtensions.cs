// Replaces DOTween's TweenSettingsExtensions: the chained settings of tweens and the Sequence building calls.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
                t.ease = ease;
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return SetAutoKill(t, true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null && t.sequenceParent == null)
                t.autoKill = autoKillOnCompletion;
            return t;
        }

        // isIndependentUpdate: true moves the tween by unscaled time, ignoring Time.timeScale.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
                t.ignoreTimeScale = isIndependentUpdate;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.startupDone)
            {
                if (loops < -1)
                    loops = -1;
                else if (loops == 0)
                    loops = 1;
                t.loops = loops;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.sequenceParent == null)
                t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            // In this stub a null s throws a NullReferenceException here and in Join, Insert and
            // AppendInterval, which use it unchecked, unlike DOTween, where these calls return the
            // null sequence and add nothing.
            s.Insert(s.duration, t);
            return s;
        }

        // Plays t at the same time as the tween appended or inserted last.
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.lastInsertTime, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Insert(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }
    }
}
