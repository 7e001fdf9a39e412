// Replaces DOTween's UI module (DOTweenModuleUI): fade and colour tweens of UnityEngine.UI graphics (Image and Text).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        private static Color Lerp(Color a, Color b, float p)
        {
            if (p == 1f)
                return b;
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }

        // One fade serves the game's Image and Text targets, which are both Graphics.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => start = target.color.a,
                p =>
                {
                    Color c = target.color;
                    c.a = ShortcutExtensions.Lerp(start, endValue, p);
                    target.color = c;
                });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = new Color();
            return new Tweener(target, duration,
                () => start = target.color,
                p => target.color = Lerp(start, endValue, p));
        }
    }
}
