// Stand-in for DOTween (DG.Tweening): the hidden component whose Update advances every tween by the
// frame's scaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> Tweens = new List<Tween>();

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (var tween in Tweens.ToArray())
            {
                if (tween.IsPlaying && !tween.IsNested && !tween.IsKilled && !tween.IsComplete)
                {
                    tween.Step(deltaTime);
                }
            }

            Tweens.RemoveAll(tween => tween.IsNested || tween.IsKilled || tween.IsComplete);
        }
    }
}
