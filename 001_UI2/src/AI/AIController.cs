/*
 * Bridges the game and a scripted opponent. Create builds an AbstractAI through its factory and
 * passes itself in as the handler, and later turn events are routed to that AI. When
 * OnSetCurrentTurnActor reports an actor outside the local team, the AI is told to shoot. The
 * simulated input it emits comes back through this class's IAIHandler methods, which pass each
 * call to every handler added with AddHandler, in the order they were added.
 */
using System.Collections.Generic;
using Input;
using UnityEngine;
using Common.Types;
using DynamicInfo;
using Utility;
using System;

namespace AI
{
    public class AIController : IAIHandler, ITurnHandler, ITouchHandler
    {
        private AbstractAI _ai;
        private ActorContainer _actorContainer;

        private List<IAIHandler> _handlers = new List<IAIHandler>();

        public AIController(ActorContainer actorContainer)
        {
            _actorContainer = actorContainer;
        }

        public bool Active { get; private set; }
        public bool IsAITurn
        {
            // The null-conditional yields null when there is no current actor, and null never
            // equals the local team, so that case also counts as the AI's turn.
            get { return _actorContainer.CurrentTurnActor?.Team != MyInfo.Instance.Team; }
        }

        public int UseSkillId { get; private set; }
        public int SkillTargetSerial { get; private set; }

        public void AddHandler(IAIHandler handler)
        {
            _handlers.Add(handler);
        }

        /// <summary>
        /// An unknown id makes the factory return null, so the error is logged and Active stays
        /// false for callers to check.
        /// </summary>
        public void Create(string aiId)
        {
            _ai = AbstractAI.Create(aiId, this, MyInfo.Instance.GetEnemyTeamType(), _actorContainer);

            if (_ai == null)
            {
                Debug.LogError(String.Format("AI create failed, Id : {0}", aiId));
                return;
            }

            Active = true;
        }

        public void OnChangeTurn(TeamType team, bool turnSkipped)
        {
            _ai?.OnChangeTurn(team, turnSkipped);
        }

        /// <summary>
        /// Actor selection is accepted without being forwarded to the handlers.
        /// </summary>
        public bool OnSelectActor(int serial)
        {
            return true;
        }

        public bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position)
        {
            for (int i = 0; i < _handlers.Count; i++)
            {
                _handlers[i].OnShotReleased(dir, speedRate, position);
            }
            return true;
        }

        public bool OnShotInputChanged(int monsterSerial, SyncArrowState state, Vector3 worldPosition)
        {
            for (int i = 0; i < _handlers.Count; i++)
            {
                _handlers[i].OnShotInputChanged(monsterSerial, state, worldPosition);
            }
            return true;
        }

        public bool OnChangeShotActor(int monsterSerial)
        {
            for (int i = 0; i < _handlers.Count; i++)
            {
                _handlers[i].OnChangeShotActor(monsterSerial);
            }
            return true;
        }

        public bool OnActiveToggledInstantSkill(int monsterSerial)
        {
            for (int i = 0; i < _handlers.Count; i++)
            {
                _handlers[i].OnActiveToggledInstantSkill(monsterSerial);
            }
            return true;
        }

        /// <summary>
        /// The last requested skill and target stay readable through UseSkillId and
        /// SkillTargetSerial after they are forwarded.
        /// </summary>
        public void OnUseSkill(int skillId, int targetSerial)
        {
            UseSkillId = skillId;
            SkillTargetSerial = targetSerial;
            for (int i = 0; i < _handlers.Count; i++)
            {
                _handlers[i].OnUseSkill(skillId, targetSerial);
            }
        }

        /// <summary>
        /// The AI's shot is triggered only when the turn passes to an actor outside the local team;
        /// a null or local actor returns early.
        /// </summary>
        public void OnSetCurrentTurnActor(Actor prev, Actor current)
        {
            if(current == null || MyInfo.Instance.IsOurTeam(current))
                return;
            
            _ai?.DoShot();
        }
    }
}
