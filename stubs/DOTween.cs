// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens of transforms advance once a
// frame over game time: a local move along x with back easing, and a shake around the starting position.
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutBack,
        InBack
    }

    public class Tween
    {
        internal Transform target;
        internal float duration;
        internal float elapsed;
        internal Ease ease;
        internal System.Action<float> apply;
    }

    public static class DOTween
    {
        private static readonly System.Collections.Generic.List<Tween> tweens = new System.Collections.Generic.List<Tween>();

        public static bool IsTweening(object targetOrId)
        {
            return tweens.Exists(t => t.target == targetOrId);
        }

        internal static Tween Add(Transform target, float duration, System.Action<float> apply)
        {
            var tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Step()
        {
            tweens.RemoveAll(t => !t.target);
            foreach (Tween tween in tweens.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                float p = System.Math.Min(tween.elapsed / tween.duration, 1);
                tween.apply(Evaluate(tween.ease, p));
                if (p >= 1)
                {
                    tweens.Remove(tween);
                }
            }
        }

        private static float Evaluate(Ease ease, float p)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.OutBack:
                    return 1 + (back + 1) * (p - 1) * (p - 1) * (p - 1) + back * (p - 1) * (p - 1);
                case Ease.InBack:
                    return (back + 1) * p * p * p - back * p * p;
                default:
                    return p;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return DOTween.Add(target, duration, e => target.localPosition = new Vector3(start.x + (endValue - start.x) * e, target.localPosition.y, target.localPosition.z));
        }

        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato = 10)
        {
            Vector3 origin = target.position;
            return DOTween.Add(target, duration, p =>
            {
                float angle = Random.Range(0, 2 * System.MathF.PI);
                target.position = origin + new Vector3(System.MathF.Cos(angle), System.MathF.Sin(angle), 0) * (strength * (1 - p));
            });
        }

        public static Tween SetEase(this Tween tween, Ease ease)
        {
            tween.ease = ease;
            return tween;
        }
    }
}
