// Stand-in for DOTween (DG.Tweening): makes sequences and keeps the tweens that play, run by a
// hidden object's Update on the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static DOTweenComponent _runner;

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideInHierarchy };
                Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<DOTweenComponent>();
            }

            _runner.Tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// The playing tweens (not those inside a sequence) whose target is the given object.
        /// </summary>
        internal static List<Tween> TweensOf(object target)
        {
            var found = new List<Tween>();
            if (_runner != null)
            {
                foreach (var tween in _runner.Tweens)
                {
                    if (tween.Target == target && !tween.IsNested && !tween.IsKilled)
                    {
                        found.Add(tween);
                    }
                }
            }

            return found;
        }
    }
}
