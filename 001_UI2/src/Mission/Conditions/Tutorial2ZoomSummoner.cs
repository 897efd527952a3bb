/*
 * When the condition is initialised, this pans the camera over 0.5 s to x 0, 30 units lower and z
 * 8.8, then holds for 1.5 scaled seconds. It then returns the camera over 0.5 s and reports the
 * condition cleared. No events are involved, so the whole sequence runs as soon as Init is called.
 */
using System.Collections;
using System.Collections.Generic;

using Cameras;
using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;

using DynamicInfo;

using Effect;

using Events;

using UI2.Tutorial;

using UnityEngine;

using Utility;

namespace Mission.Conditions
{
    public class Tutorial2ZoomSummoner : AbstractCondition
    {
        public Tutorial2ZoomSummoner()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            Type = ConditionType.OnlyFail;

            CoroutineManager.StartCoroutine(Routine());
        }

        private IEnumerator Routine()
        {
            var cameraPosition = CameraManager.Instance.Director.transform.position;
            // Example: camera at height 40 moves to (0, 10, 8.8).
            yield return CameraManager.Instance.Director.MoveTo(0.5f, new Vector3(0.0f, cameraPosition.y - 30, 8.8f), true);

            // This wait uses scaled time, so it only finishes while the time scale is above 0.
            yield return new WaitForSeconds(1.5f);

            yield return CameraManager.Instance.Director.Return(0.5f, false);

            OnClearCondition?.Invoke(this);
        }
    }
}
