using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.StaticInfo;
using DynamicInfo;
using UnityEngine;

namespace Mission
{
    /// <summary>
    /// Runs the selected single mission's steps in the arena, if it has any, and passes the steps'
    /// reset and end requests on to the handlers. The first step starts when the countdown ends.
    /// Outside a mission it is inactive and the turn timer runs.
    /// </summary>
    public class MissionController
    {
        private readonly List<IMissionHandler> _handlers = new List<IMissionHandler>();
        private StepController _stepController;

        public bool Active { get { return _stepController != null; } }
        public bool TurnLimitOn { get { return !Active; } }
        public bool TurnEndAvailable { get { return _stepController == null || _stepController.TurnEndAvailable; } }
        public bool StepResetDone { get { return _stepController == null || _stepController.ResetDone; } }

        public MissionController(ArenaEntity arenaEntity, ActorContainer actorContainer, SkillActivator skillActivator)
        {
            if (!MyInfo.Instance.IsSingleMission)
                return;

            var missionInfo = StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId] as ArenaMissionInfo;
            if (missionInfo == null || missionInfo.StepInfos.Count == 0)
                return;

            _stepController = new GameObject("StepController").AddComponent<StepController>();
            _stepController.Init(arenaEntity, actorContainer, missionInfo);
            _stepController.OnRequestResetMission += stepIndex => _handlers.ForEach(h => h.OnRequestReset(stepIndex));
            _stepController.OnRequestEndMission += isCleared => _handlers.ForEach(h => h.OnRequestEndMission(isCleared));

            arenaEntity.OnCountDownFinish += () => _stepController?.ChangeStep(0);
        }

        public void AddHandler(IMissionHandler handler)
        {
            _handlers.Add(handler);
        }

        public void OnResetMission(int stepIndex)
        {
            _stepController?.ChangeStep(stepIndex);
        }

        public void OnRetryMission()
        {
            _stepController?.Retry();
        }

        public void OnEndMission()
        {
            if (_stepController == null)
                return;

            Object.Destroy(_stepController.gameObject);
            _stepController = null;
        }
    }
}
