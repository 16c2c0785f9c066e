// Stand-in for the DOTween tweening library (DG.Tweening shortcut extensions on Transform and
// UnityEngine.UI.Graphic) so the game's scripts build and run without Unity.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            // There is no snapping flag here. DOTween's DOMove also takes an optional one that
            // rounds the tweened values to whole numbers.
            return Vec(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration)
        {
            return Vec(target, () => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration)
        {
            return Vec(target, () => target.position, v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            // Only the uniform float form exists here, while DOTween also has a DOScale overload
            // that takes a Vector3.
            return Vec(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return Vec(target, () => target.localScale, v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), new Vector3(0, endValue, 0), duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make<Color, ColorOptions>(target, () => target.color, c => target.color = c, endValue, duration, (a, b, p) => Mix(a, Mix(b, a, -1), p), (a, b) => Mix(a, b, 1));
        }

        // Tweens an offset from zero to (endValue - colour now) and adds each step's change to the
        // current colour, so blendable tweens on one Graphic add up.
        public static TweenerCore<Color, Color, ColorOptions> DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            Color offset = new Color(0, 0, 0, 0);
            DOSetter<Color> setter = c =>
            {
                target.color = Mix(target.color, Mix(c, offset, -1), 1);
                offset = c;
            };
            return DOTween.Make<Color, ColorOptions>(target, () => offset, setter, Mix(endValue, target.color, -1), duration, (a, b, p) => Mix(a, Mix(b, a, -1), p), (a, b) => Mix(a, b, 1));
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vec(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTween.Make<Vector3, VectorOptions>(target, getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p, (a, b) => a + b);
        }

        // a + b * k per channel.
        static Color Mix(Color a, Color b, float k)
        {
            return new Color(a.r + b.r * k, a.g + b.g * k, a.b + b.b * k, a.a + b.a * k);
        }
    }
}
