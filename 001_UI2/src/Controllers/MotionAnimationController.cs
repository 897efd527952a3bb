/*
 * Plays time-scale curves. Animate looks up a named AnimationCurve and starts a coroutine that
 * sets Time.timeScale from it each frame. It returns a WaitForTask that reports IsEnd when the
 * curve finishes or is ended early.
 */
using Pool;
using Pool.Info;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Controllers
{
    public class MotionAnimationController : SingletonMonoBehaviour<MotionAnimationController>
    {
        public MotionAnimationController()
        {

        }

        public override void Init()
        {

        }

        public override void Awake()
        {
            base.Awake();
        }

        public WaitForTask Animate(string id)
        {
            WaitForTask task = new WaitForTask();
            // An unknown id returns an already-ended task; an empty id returns one without
            // logging.
            var motionAnimation = ScriptableObjectSharer.Instance.AnimationCurves.MotionAnimations.Find(m => m.Id == id);
            if(motionAnimation == null)
            {
                if (!String.IsNullOrEmpty(id))
                {
                    Debug.LogError(String.Format("MotionAnimation curve not found, Id : {0}", id));
                }
                task.IsEnd = true;
                return task;
            }
            CoroutineManager.StartCoroutine(AnimateProcess(task, motionAnimation.Curve));            
            
            return task;
        }

        private IEnumerator AnimateProcess(WaitForTask task, UnityEngine.AnimationCurve curve)
        {
            float elapsedTime = 0f;
            // The last key's time is the duration. Progress uses unscaled time, so the slowdown
            // being applied does not slow the curve itself.
            var endTime = curve.keys[curve.length - 1].time;
            while (elapsedTime < endTime)
            {
                yield return null;
                // Setting IsEnd from outside stops early and snaps the time scale to the curve's
                // final value.
                if (task.IsEnd)
                {
                    Time.timeScale = curve.Evaluate(endTime);
                    yield break;
                }
                Time.timeScale = curve.Evaluate(elapsedTime);
                elapsedTime += Time.unscaledDeltaTime;
            }

            Time.timeScale = curve.Evaluate(endTime);
            task.IsEnd = true;
        }
        
    }
}
