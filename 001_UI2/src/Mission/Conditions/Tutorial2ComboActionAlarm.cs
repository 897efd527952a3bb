/*
 * At the start of each of our turns, this looks for one of our living monsters, other than the one
 * acting, whose combo action is a Bomb or a Laser. It marks that monster and shows the
 * combo-action guide bubble when a living enemy is in the monster's reach. A Bomb monster takes
 * priority, and when one exists the Laser check is skipped entirely. Our next shot removes the
 * mark and the bubble. The condition is OnlyFail and never invokes OnClearCondition, so it keeps
 * advising on every turn of the step.
 */
using System.Collections.Generic;
using System.Linq;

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
    public class Tutorial2ComboActionAlarm : AbstractCondition
    {
        /// <summary>
        /// Holds only the serial from the most recent Attach. The shot handler detaches just this
        /// one.
        /// </summary>
        private int _effectSerial;

        public Tutorial2ComboActionAlarm()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            // Type is assigned before base.Init here, while some other conditions assign it after.
            Type = ConditionType.OnlyFail;

            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
            eventHandler.AddHandler(this, EventAttributeType.OnShot, OnShot);
        }

        private void OnChangeTurn(EventParamType param)
        {
            var changeParam = param as OnChangeTurnParam;
            if (changeParam.Team != MyInfo.Instance.Team)
            {
                return;
            }

            // The candidates are living monsters of ours that are not the current turn actor,
            // because the acting monster cannot be the one that triggers a combo.
            var monsters = actorContainer.GetMonsters(MyInfo.Instance.Team).FindAll((mon) => { return mon.IsDead != true && mon != actorContainer.CurrentTurnActor; });
            var enemyList = actorContainer.GetActors(MyInfo.Instance.GetEnemyTeamType()).FindAll((mon) => { return mon.IsDead != true; });

            var bombMon = monsters.Find((mon) => { return mon.Info.ComboActionInfo is Common.StaticData.ComboAction.Bomb; });
            var laserMon = monsters.Find((mon) => { return mon.Info.ComboActionInfo is Common.StaticData.ComboAction.Laser; });

            // Clearing laserMon makes the bomb the only candidate. If no enemy is near the bomb,
            // no hint is shown this turn even when a laser monster exists.
            if (bombMon != null)
            {
                laserMon = null;

                // Uses straight-line distance. Example: bomb at (0,0,0) and enemy at (6,0,6) gives
                // about 8.49, which is within 8.5 and counts, while (7,0,6) gives about 9.22 and
                // does not.
                int bombCheck = enemyList.Cast<ActorBase>().Where((enemy) => { return (bombMon.transform.position - enemy.transform.position).magnitude <= 8.5f; }).Count();

                if (bombCheck > 0)
                {
                    TutorialMessage.Instance.OnShowPickShotSpeechBubble(bombMon.transform.position, Localizing.Instance.GetValue("UI.InGame.MissionInfo.ComboAction.Guide"));
                    _effectSerial = EffectManager.Instance.Attach(bombMon.gameObject, StaticInfoManager.Instance.EffectInfo.TutorialOurTeamMarkPath?.GetValue());
                }
            }

            if (laserMon != null)
            {
                // Only depth is compared, so any enemy whose z is within 4 counts whatever its x.
                // Example: laser at z 2 and enemy at z 5.5 differ by 3.5 and count.
                int laserCheck = enemyList.Cast<ActorBase>().Where((enemy) => { return Mathf.Abs(laserMon.transform.position.z - enemy.transform.position.z) <= 4.0f; }).Count();

                if (laserCheck > 0)
                {
                    TutorialMessage.Instance.OnShowPickShotSpeechBubble(laserMon.transform.position, Localizing.Instance.GetValue("UI.InGame.MissionInfo.ComboAction.Guide"));
                    _effectSerial = EffectManager.Instance.Attach(laserMon.gameObject, StaticInfoManager.Instance.EffectInfo.TutorialOurTeamMarkPath?.GetValue());
                }
            }
        }

        /// <summary>
        /// Runs on every shot, including shots on turns where nothing was attached.
        /// </summary>
        private void OnShot(EventParamType param)
        {
            EffectManager.Instance.Detach(_effectSerial);
            TutorialMessage.Instance.OnHideSpeechBubbleMessage();
        }
    }
}
