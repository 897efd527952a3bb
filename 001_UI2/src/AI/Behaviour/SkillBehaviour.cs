/*
 * Fires the AI's skills on a random turn cadence. Each call to Do counts down a timer of 1 to 4
 * turns drawn from Random.Range. When the timer reaches zero, Do draws a new timer and sends
 * OnUseSkill for every skill listed in mission info 99, in shuffled order. Skills with an instant
 * type get a random pickable target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.Types;
using Common.StaticInfo;
using Common.StaticData.Mission;
using Google.Protobuf.Collections;
using UnityEngine;

namespace AI.Behaviour
{
    public class SkillBehaviour
    {
        private IAIHandler _aiHandler;
        private ActorContainer _actorContainer;
        private TeamType _team;
        private int _skillUseRemainTurn;

        public SkillBehaviour(IAIHandler aiHandler, ActorContainer actorContainer, TeamType team)
        {
            _aiHandler = aiHandler;
            _actorContainer = actorContainer;
            _team = team;
            _skillUseRemainTurn = GenerateSkillUseTurn();
        }

        private int GenerateSkillUseTurn()
        {
            return UnityEngine.Random.Range(1, 5);
        }

        public IEnumerator Do()
        {
            // With a timer of 2, the first Do call leaves 1 and stops; the second reaches 0 and
            // uses the skills.
            --_skillUseRemainTurn;
            if (_skillUseRemainTurn > 0)
                yield break;

            _skillUseRemainTurn = GenerateSkillUseTurn();

            var trainingMissionInfo = StaticInfoManager.Instance.MissionInfos[99] as ArenaMissionInfo;
            if (trainingMissionInfo == null)
            {
                Debug.LogError("TrainingMissionInfo not found!");
                yield break;
            }

            var ids = new List<int>(trainingMissionInfo.Skills.Select(pair => pair.Id));
            ids = ids.OrderBy(a => Guid.NewGuid()).ToList();
            foreach (var skillId in ids)
            {
                var skillInfo = StaticInfoManager.Instance.SkillInfos[skillId];
                if (skillInfo == null)
                    continue;

                // Skills whose instant type is None, or that find no pickable actor, are sent with
                // target serial 0.
                var targetSerial = 0;
                if (skillInfo.InstantSkillType != InstantSkillType.None)
                {
                    var actors = Skill.SkillImpl.GetPickableActorsDefault(skillInfo, _actorContainer, _team);
                    if (actors.Count > 0)
                        targetSerial = actors[UnityEngine.Random.Range(0, actors.Count)].Serial;
                }
                _aiHandler.OnUseSkill(skillId, targetSerial);

            }
        }
    }
}
