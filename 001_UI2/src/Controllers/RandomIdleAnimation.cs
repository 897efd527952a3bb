/*
 * An animator state behaviour that waits a random delay after its state is entered, then plays one
 * randomly picked idle animation on the summoner. Leaving the state stops that pending coroutine.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Controllers
{
    public class RandomIdleAnimation : StateMachineBehaviour
    {
        [System.NonSerialized]
        public Actor Summoner;
        public List<string> AnimationIds = new List<string>();

        public int BeginTime;
        public int EndTime;

        private YieldInstruction coroutine;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // Summoner is assigned at runtime and is not serialized; without it, or without any
            // ids, no idle is scheduled.
            if (Summoner == null)
            {
                return;
            }

            if (AnimationIds.Count == 0)
            {
                return;
            }

            // Integer Random.Range excludes the upper bound, so the delay runs from BeginTime to
            // EndTime minus one; e.g. 2 and 5 give 2, 3 or 4.
            var delayTime = UnityEngine.Random.Range(BeginTime, EndTime);
            var randomIndex = UnityEngine.Random.Range(0, AnimationIds.Count);
            coroutine = CoroutineManager.StartCoroutine(Summoner.AnimationController.RandomIdleAnimation(delayTime, AnimationIds[randomIndex]));
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);

            // Cancels the scheduled idle so it cannot fire after the state has changed.
            CoroutineManager.StopCoroutine(coroutine);
            coroutine = null;
       }
    }
}
