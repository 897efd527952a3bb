/*
 * Puts marker effects on every living actor of a team whose Id matches the Number parameter, using
 * the our-team mark for our actors and the enemy mark otherwise. The marks come off when the step
 * clears, on the next shot if DetachType is "Shot", or after ClearTime seconds if that parameter
 * is given. Whichever trigger fires first removes them, and later triggers find nothing left to
 * detach. The condition is OnlyFail and never invokes OnClearCondition here, so it only decorates
 * a step and does not finish it.
 */
using System.Collections;
using System.Collections.Generic;

using Utility;

using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;

using DynamicInfo;

using Effect;

using Events;

namespace Mission.Conditions
{
    public class HighlightTarget : AbstractCondition
    {
        public List<ActorBase> TargetActors
        {
            get;
            private set;
        }
            = new List<ActorBase>();

        /// <summary>
        /// Holds the serials returned by EffectManager.Attach, one per marked actor. These serials
        /// are the only way to remove the marks later.
        /// </summary>
        private List<int> _effectSerials = new List<int>();

        public HighlightTarget()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            var targetId = ParamParser.GetInt(param, ConditionParamType.Number);
            var team = ParamParser.GetTeam(param);

            // Only the value "Shot" has an effect. Any other DetachType value is ignored, and the
            // marks then stay until step clear or the ClearTime timer.
            var detachType = param.Find((p) => { return p.Type == ConditionParamType.DetachType; });
            if (detachType != null)
            {
                switch (detachType.Value)
                {
                    case "Shot":
                        eventHandler.AddHandler(this, EventAttributeType.OnShot, OnShot);
                        break;
                }
            }

            // The timer starts before the actors are looked up, so it still runs when no target is
            // found. In that case it simply detaches an empty list. For example, ClearTime 3
            // removes the marks 3 scaled seconds after Init.
            if (param.Exists((p) => { return p.Type == ConditionParamType.ClearTime; }))
            {
                CoroutineManager.StartCoroutine(DelayDetachRoutine(ParamParser.GetFloat(param, ConditionParamType.ClearTime)));
            }

            var actors = actorContainer.GetActors(team);
            // Every actor on the team whose Id equals the target id is marked, so an id shared by
            // two actors gives two marks.
            TargetActors.AddRange(actors.FindAll((ActorBase actor) => { return actor.Id == targetId; }));

            // With no match the condition stays registered but shows nothing. The error log is the
            // only sign that the mission data named a missing actor.
            if (TargetActors.Count == 0)
            {
                UnityEngine.Debug.LogError(string.Format("Actor not found, Team : {0}, Id : {1}", team, targetId));
                return;
            }

            for (var i = 0; i < TargetActors.Count; ++i)
            {
                var target = TargetActors[i];
                // A dead match is skipped and gets no serial, so _effectSerials can end up shorter
                // than TargetActors.
                if (target.IsDead)
                {
                    continue;
                }

                if (MyInfo.Instance.IsOurTeam(target.Team))
                {
                    _effectSerials.Add(EffectManager.Instance.Attach(target.gameObject, StaticInfoManager.Instance.EffectInfo.TutorialOurTeamMarkPath?.GetValue()));
                }
                else
                {
                    _effectSerials.Add(EffectManager.Instance.Attach(target.gameObject, StaticInfoManager.Instance.EffectInfo.TutorialEnemyMarkPath?.GetValue()));
                }
            }
        }

        private IEnumerator DelayDetachRoutine(float time)
        {
            yield return new UnityEngine.WaitForSeconds(time);

            DetachEffects();
        }

        public override void OnClearStep()
        {
            base.OnClearStep();

            DetachEffects();
        }

        /// <summary>
        /// Clearing the list after the loop makes repeat calls harmless. Step clear, the shot
        /// handler and the timer can each call this, and only the first call detaches anything.
        /// </summary>
        private void DetachEffects()
        {
            for (var i = 0; i < _effectSerials.Count; ++i)
            {
                EffectManager.Instance.Detach(_effectSerials[i]);
            }

            _effectSerials.Clear();
        }

        private void OnShot(EventParamType param)
        {
            DetachEffects();
        }
    }
}
