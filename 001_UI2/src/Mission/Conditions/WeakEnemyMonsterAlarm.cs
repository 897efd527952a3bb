/*
 * Points the player at the weakest enemy monster at the start of each of their turns. If the enemy
 * summoner exists and is not fainted, OnChangeTurn picks the living enemy monster with the lowest
 * Hp. It attaches the tutorial mark effect to that monster and shows an attack guide bubble above
 * it. The first shot or input press after that hides the bubble and detaches the effect.
 */
using DynamicInfo;
using Events;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Mission.Conditions
{
    public class WeakEnemyMonsterAlarm : AbstractCondition
    {
        /// <summary>
        /// Serial of the attached mark effect. 0 means no effect is attached, and then OnShot and
        /// OnInputPress do nothing.
        /// </summary>
        int _effectSerial = 0;
        public WeakEnemyMonsterAlarm()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
            eventHandler.AddHandler(this, EventAttributeType.OnShot, OnShot);
            eventHandler.AddHandler(this, EventAttributeType.OnInputPress, OnInputPress);
        }

        void OnChangeTurn(EventParamType param)
        {
            var onChangeTurnParam = param as OnChangeTurnParam;
            if (MyInfo.Instance.Team != onChangeTurnParam.Team)
            {
                return;
            }

            var summoner  = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if(null == summoner)
            {
                return;
            }

            // While the enemy summoner is fainted, no weak-monster hint is shown this turn.
            if(summoner.SummonerFaintTurn > 0)
            {
                return;
            }

            var enemies = new List<Actor>();
            enemies.AddRange(actorContainer.GetMonsters(MyInfo.Instance.GetEnemyTeamType()));
            // Dead monsters are removed so the mark never lands on one; if no living enemy is
            // left, nothing is shown.
            enemies.RemoveAll(mon => mon.IsDead == true);
            if(0 == enemies.Count)
            {
                return;
            }

            // Sorts in ascending Hp order. With Hp 30, 12 and 45, the monster with 12 comes first
            // and is marked.
            enemies.Sort((lhs, rhs) => {
                if(lhs.Hp < rhs.Hp)
                {
                    return -1;
                }
                return 1;
            });
            var weakMon = enemies[0];
            // The ?. operator passes a null path when TutorialEnemyMarkPath is null.
            _effectSerial = Effect.EffectManager.Instance.Attach(weakMon.gameObject, Common.StaticInfo.StaticInfoManager.Instance.EffectInfo.TutorialEnemyMarkPath?.GetValue());
            UI2.Tutorial.TutorialMessage.Instance.OnShowMonsterSpeechBubbleMessage(weakMon.transform.position, Localizing.Instance.GetValue("MissionInfo.AttackMonsterGuide"));
        }

        void OnShot(EventParamType param)
        {
            if (0 == _effectSerial)
            {
                return;
            }

            UI2.Tutorial.TutorialMessage.Instance.OnHideSpeechBubbleMessage();
            Effect.EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = 0;
        }

        void OnInputPress(EventParamType param)
        {
            if (0 == _effectSerial)
            {
                return;
            }
            UI2.Tutorial.TutorialMessage.Instance.OnHideSpeechBubbleMessage();
            Effect.EffectManager.Instance.Detach(_effectSerial);
            _effectSerial = 0;
        }
    }
}
