// Stand-in for DOTween (DG.Tweening): the shortcuts that tween a component's value, and those that
// kill or play the tweens of a component.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.x, x =>
            {
                var p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.y, y =>
            {
                var p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Shakes the local position about where it starts, vibrato times a second, each shake
        /// turning from the last by 180 degrees give or take randomness and weaker than the last;
        /// it ends where it started.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            int count = Math.Max(2, (int)(vibrato * duration));
            var offsets = new Vector3[count + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < count; i++)
            {
                float radians = angle * Mathf.Deg2Rad;
                float power = strength * (count - i) / count;
                offsets[i] = new Vector3(Mathf.Cos(radians) * power, Mathf.Sin(radians) * power, 0f);
                angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
            }

            return To(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration, (start, end, t) =>
            {
                float index = t * count;
                int i = Math.Min((int)index, count - 1);
                var v = start + Lerp(offsets[i], offsets[i + 1], index - i);
                return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, () => target.alpha, a => target.alpha = a, endValue, duration, Lerp);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, Lerp);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration,
                (a, b, t) => new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            // The end value is not clamped here, while DOTween clamps the fill amount to the range
            // 0 to 1 before tweening.
            return To(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, Lerp);
        }

        /// <summary>
        /// Kills the target's tweens; with complete, each first jumps to its end and fires its
        /// callbacks. Returns how many were killed.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var tweens = DOTween.TweensOf(target);
            foreach (var tween in tweens)
            {
                tween.Kill(complete);
            }

            return tweens.Count;
        }

        /// <summary>
        /// Plays the target's paused tweens. Returns how many were paused.
        /// </summary>
        public static int DOPlay(this Component target)
        {
            int count = 0;
            foreach (var tween in DOTween.TweensOf(target))
            {
                if (!tween.IsPlaying)
                {
                    tween.IsPlaying = true;
                    count++;
                }
            }

            return count;
        }

        private static Tweener To<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> evaluate)
        {
            return DOTween.Register(new TweenerCore<T>(target, getter, setter, endValue, duration, evaluate));
        }

        private static float Lerp(float a, float b, float t)
        {
            return a * (1f - t) + b * t;
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a * (1f - t) + b * t;
        }
    }
}
