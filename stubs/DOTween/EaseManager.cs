// Replaces DOTween's EaseManager: the standard (Penner) ease curves, mapping 0..1 time to 0..1 progress.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Takes time already scaled to 0..1, unlike DOTween's, which takes elapsed time, duration and
    /// a per-tween overshoot; the Back curves here always use the default overshoot.
    /// </summary>
    internal static class EaseManager
    {
        private const float Overshoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.InQuint:
                    return t * t * t * t * t;
                case Ease.OutQuint:
                    t -= 1f;
                    return t * t * t * t * t + 1f;
                case Ease.InExpo:
                    return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
                case Ease.InOutBack:
                    {
                        float s = Overshoot * 1.525f;
                        t *= 2f;
                        if (t < 1f)
                            return 0.5f * (t * t * ((s + 1f) * t - s));
                        t -= 2f;
                        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                    }
            }
            return t;
        }
    }
}
