// Stand-in for DOTween (DG.Tweening): the curves of the eases, from 0 to 1 over t in [0, 1].
using System;

namespace DG.Tweening
{
    internal static class EaseFunctions
    {
        /// <summary>
        /// The overshoot is fixed here, while DOTween reads it from each tween and uses 1.70158
        /// only by default.
        /// </summary>
        private const float BackOvershoot = 1.70158f;

        public static float Evaluate(Ease ease, float t)
        {
            if (t >= 1f)
            {
                return 1f;
            }

            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1f - Pow(1f - t, 3);
                case Ease.OutQuint:
                    return 1f - Pow(1f - t, 5);
                case Ease.InExpo:
                    return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.InBack:
                    return (BackOvershoot + 1f) * t * t * t - BackOvershoot * t * t;
                case Ease.OutBack:
                    return 1f + (BackOvershoot + 1f) * Pow(t - 1f, 3) + BackOvershoot * Pow(t - 1f, 2);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                default:
                    // Any ease not listed above falls back to the OutQuad curve here, while
                    // DOTween gives each of its eases its own curve.
                    return 1f - (1f - t) * (1f - t);
            }
        }

        private static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1f / d)
            {
                return n * t * t;
            }

            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }

            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }

            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }

        private static float Pow(float value, int power)
        {
            return (float)Math.Pow(value, power);
        }
    }
}
