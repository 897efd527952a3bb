/*
 * On the first combo action activated by one of our monsters, this freezes game time and zooms the
 * camera onto that monster. It then shows the combo message midway between that monster and the
 * current turn actor for 1.5 real seconds. After hiding the message it returns the camera,
 * restores time scale to 1 and reports the condition cleared. _cleared makes the sequence run at
 * most once per instance.
 */
using System.Collections;
using System.Collections.Generic;

using Cameras;
using Common.StaticData.Mission;
using Common.Types;

using DynamicInfo;

using Events;

using UI2.Tutorial;

using UnityEngine;

using Utility;

namespace Mission.Conditions
{
    public class Tutorial1FirstComboActivate : AbstractCondition
    {
        private bool _cleared;
        private Actor _targetMonster;

        public Tutorial1FirstComboActivate()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnComboActionActivate, OnComboActionActivate);
        }

        public void OnComboActionActivate(EventParamType param)
        {
            if (_cleared)
            {
                return;
            }

            var eventParam = param as OnComboActionActivateParam;
            // Activations whose serial is not a monster, or that belong to another team, leave
            // _cleared false, so the condition keeps waiting for one of ours.
            _targetMonster = actorContainer.GetMonster(eventParam.Serial);
            if (_targetMonster == null || !MyInfo.Instance.IsOurTeam(_targetMonster))
            {
                return;
            }

            _cleared = true;

            CoroutineManager.StartCoroutine(TutorialProcess());
        }

        private IEnumerator TutorialProcess()
        {
            // Scaled time stops here, so the waits below use WaitForSecondsRealtime. A scaled
            // WaitForSeconds would never finish while the scale is 0.
            Time.timeScale = 0.0f;
            yield return CameraManager.Instance.Director.Zoom(_targetMonster.transform, "TutorialZoom", true);
            // Example: monster at (0,0,4) and turn actor at (0,0,-2) give (0,0,2)*0.5 = (0,0,1) as
            // the message anchor.
            Vector3 centerPosition = (_targetMonster.transform.position + actorContainer.CurrentTurnActor.transform.position) * 0.5f;

            UI2.Tutorial.TutorialMessage.Instance.OnShowPopMessage(centerPosition, Localizing.Instance.GetValue("UI.InGame.MissionInfo.ComboActionMessage"));

            yield return new WaitForSecondsRealtime(1.5f);

            UI2.Tutorial.TutorialMessage.Instance.OnHidePopMessage();
            yield return CameraManager.Instance.Director.Return(0.3f, true);

            // Sets the scale back to exactly 1, not to whatever it was before the freeze.
            Time.timeScale = 1.0f;
            OnClearCondition?.Invoke(this);
        }
    }
}
