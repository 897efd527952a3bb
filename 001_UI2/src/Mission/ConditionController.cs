/*
 * Builds the condition objects for a fixed AI match mission, but only for low-ranked practice
 * matches. The constructor attaches a MissionEventHandler to the arena object and reads the
 * mission info with id 2001. It also reads the mystic orb level derived from the player's arena
 * point and sets Active from it and the match type. When the controller is active, every condition
 * of every step is created through ConditionFactory. Each one is initialised against the shared
 * event handler and actor container.
 */
using System.Collections.Generic;

using Common.StaticData.Mission;
using Common.StaticInfo;
using DynamicInfo;
using Utility;
using Common.Types;

namespace Mission
{
    using Mission.Conditions;

    public class ConditionController
    {
        public bool Active { get; private set; }

        private ArenaEntity _arenaEntity = null;
        private ActorContainer _actorContainer = null;
        private AIMatchMissionInfo _missionInfo = null;
        private MissionEventHandler _eventHandler = null;
        private List<AbstractCondition> _conditions = new List<AbstractCondition>();

        public ConditionController(ArenaEntity arenaEntity, ActorContainer actorContainer)
        {
            _arenaEntity = arenaEntity;
            _actorContainer = actorContainer;
            _eventHandler = _arenaEntity.gameObject.AddComponent<MissionEventHandler>();
            _missionInfo = StaticInfoManager.Instance.MissionInfos[2001] as AIMatchMissionInfo;
            int mysticOrbLevel = StaticInfoManager.Instance.GetMysticOrbLevel(SingletonMonoBehaviour<MyInfo>.Instance.ArenaPoint);

            // The controller is active only when the orb level is at most 1 and the match type is
            // Practice. Otherwise no conditions are created and the list stays empty.
            if (mysticOrbLevel <= 1 && SingletonMonoBehaviour<MyInfo>.Instance.MatchType == ArenaMatchType.Practice)
            {
                Active = true;
                InitConditions();
            }
            else
                Active = false;
        }

        private void InitConditions()
        {
        	// Clearing first means a second call rebuilds the list instead of appending
        	// duplicates.
        	_conditions.Clear();
        	for (int i = 0; i < _missionInfo.StepInfos.Count; i++)
        	{
        		var step = _missionInfo.StepInfos[i];
	            for (int j = 0; j < step.Conditions.Count; j++)
	            {
	                ConditionInfo conditionInfo = step.Conditions[j];
	                var condition = ConditionFactory.Create(conditionInfo.Id);
	                // An unknown condition id is logged and skipped, so the list can hold fewer
	                // conditions than the mission defines.
	                if (condition == null)
	                {
	                    UnityEngine.Debug.LogError(string.Format("Create condition failed, Id : {0}", conditionInfo.Id));
	                    continue;
	                }
	                // No StepController is passed, so conditions built here receive null for it.
	                condition.Init(conditionInfo.Params, _eventHandler, _actorContainer, null);
	                _conditions.Add(condition);
	            }
	        }
        }
    }
}
