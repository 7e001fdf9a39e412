// Replaces DOTween's ShortcutExtensions: the DO* tweens of a Transform (position, rotation, scale) and DOKill.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut hands a Tweener two closures: the first reads the start value from the target
    /// when the tween first plays, and the second writes the value for eased progress p, landing
    /// exactly on the end value at p of 1.
    /// </summary>
    public static class ShortcutExtensions
    {
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            if (p == 1f)
                return b;
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        internal static float Lerp(float a, float b, float p)
        {
            return p == 1f ? b : a + (b - a) * p;
        }

        private static float Snap(float v, bool snapping)
        {
            return snapping ? (float)System.Math.Round(v) : v;
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localScale,
                p => target.localScale = Lerp(start, endValue, p));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.position,
                p => target.position = Snap(Lerp(start, endValue, p), snapping));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.position.y,
                p =>
                {
                    Vector3 v = target.position;
                    v.y = Snap(Lerp(start, endValue, p), snapping);
                    target.position = v;
                });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => start = target.localPosition,
                p => target.localPosition = Snap(Lerp(start, endValue, p), snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.localPosition.x,
                p =>
                {
                    Vector3 v = target.localPosition;
                    v.x = Snap(Lerp(start, endValue, p), snapping);
                    target.localPosition = v;
                });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.localPosition.y,
                p =>
                {
                    Vector3 v = target.localPosition;
                    v.y = Snap(Lerp(start, endValue, p), snapping);
                    target.localPosition = v;
                });
        }

        // Fast turns each angle the short way round; FastBeyond360 turns through the whole difference.
        private static Vector3 AngleChange(Vector3 start, Vector3 end, RotateMode mode)
        {
            Vector3 change = new Vector3(end.x - start.x, end.y - start.y, end.z - start.z);
            if (mode == RotateMode.Fast)
                change = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
            return change;
        }

        private static float ShortAngle(float a)
        {
            a %= 360f;
            if (a > 180f)
                a -= 360f;
            else if (a < -180f)
                a += 360f;
            return a;
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.eulerAngles;
                    change = AngleChange(start, endValue, mode);
                },
                p => target.rotation = Quaternion.Euler(p == 1f && mode == RotateMode.FastBeyond360 ? endValue : start + change * p));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.localEulerAngles;
                    change = AngleChange(start, endValue, mode);
                },
                p => target.localRotation = Quaternion.Euler(p == 1f && mode == RotateMode.FastBeyond360 ? endValue : start + change * p));
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion start = new Quaternion();
            return new Tweener(target, duration,
                () => start = target.rotation,
                p => target.rotation = p == 1f ? endValue : Quaternion.Slerp(start, endValue, p));
        }

        // Stops the tweens of this component or its transform; complete first sets their end values.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillByTarget(target, complete);
        }
    }
}
