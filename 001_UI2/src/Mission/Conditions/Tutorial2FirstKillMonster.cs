/*
 * Drives the tutorial around the first enemy monster death. When the first enemy monster dies, it
 * tells that team's summoner to skip its own faint zoom, then after 0.3 s freezes time and zooms
 * onto the dead monster for 1 real second. Later, either the enemy summoner fainting or turn end
 * becoming available after the enemy summoner's HP reached 0 starts the summoner sequence. That
 * sequence holds turn end, shows the monster-dead damage message and gauge, broadcasts
 * OnTutorial2MonsterDeadEnd, restores time and turn end, and clears the condition. The sequence
 * reads the last OnGotMonsterDeadDamage payload, so that event must arrive before the gauge step.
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
    public class Tutorial2FirstKillMonster : AbstractCondition
    {
        /// <summary>
        /// Set by the first enemy monster death. Both summoner triggers require it, so summoner
        /// events before that death are ignored.
        /// </summary>
        private bool _isActivated;
        private Vector3 _deadMonsterPosition;
        /// <summary>
        /// Keeps only the latest damage payload. It is dereferenced in ZoomFaintedSummoner, so it
        /// must have been received by the time the gauge is shown.
        /// </summary>
        private OnGotMonsterDeadDamageParam _damageParam;
        /// <summary>
        /// Latched once the enemy summoner's HP is reported at or below 0. It is never reset.
        /// </summary>
        private bool _summonerAlreadyDead;

        public Tutorial2FirstKillMonster()
        {
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnDead, OnDead);
            eventHandler.AddHandler(this, EventAttributeType.OnChangeEnemySummonerHp, OnChangeEnemySummonerHp);
            eventHandler.AddHandler(this, EventAttributeType.OnSummonerFaintChanged, OnSummonerFaintChanged);
            eventHandler.AddHandler(this, EventAttributeType.OnGotMonsterDeadDamage, OnGotMonsterDeadDamage);
            eventHandler.AddHandler(this, EventAttributeType.OnTurnEndAvailable, OnTurnEndAvailable);
        }

        private void OnDead(EventParamType param)
        {
            var deadParam = param as OnDeadParam;
            // Deaths on our team are skipped, as are all deaths after the first qualifying one.
            if (deadParam.Team == MyInfo.Instance.Team || _isActivated)
            {
                return;
            }

            var target = actorContainer.GetMonster(deadParam.Serial);
            if (target == null)
            {
                return;
            }

            _deadMonsterPosition = target.transform.position;
            _isActivated = true;

            // target.Team is not ours here, so this reaches the enemy summoner. Its own faint zoom
            // is skipped so it does not compete with the tutorial camera work.
            actorContainer.GetSummoner(target.Team).SummonerFaintController.SkipFaintCameraZoom();
            CoroutineManager.StartCoroutine(ZoomDeadMonster(target));
        }

        private IEnumerator ZoomDeadMonster(Actor target)
        {
            // This first wait uses scaled time because the scale is still normal at this point.
            // After the freeze only real-time waits can finish.
            yield return new WaitForSeconds(0.3f);

            Time.timeScale = 0.0f;
            yield return CameraManager.Instance.Director.Zoom(target.transform, "TutorialZoom", true);

            yield return new WaitForSecondsRealtime(1.0f);
            // Restores scale to exactly 1 after 1 real second of zoom. The camera is not returned
            // here.
            Time.timeScale = 1.0f;
        }

        private void OnChangeEnemySummonerHp(EventParamType param)
        {
            var hpParam = param as OnChangeSummonerHpParam;
            if (hpParam.Current <= 0)
            {
                _summonerAlreadyDead = true;
            }
        }

        private void OnTurnEndAvailable(EventParamType param)
        {
            // Covers the case where the summoner's HP hit 0 before or around the monster kill,
            // using turn-end availability as the moment to play the sequence.
            if (_summonerAlreadyDead && _isActivated)
            {
                var enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
                CoroutineManager.StartCoroutine(ZoomFaintedSummoner(enemySummoner));
            }
        }

        private void OnSummonerFaintChanged(EventParamType param)
        {
            if (!_isActivated)
            {
                return;
            }

            var changedParam = param as OnSummonerFaintChangedParam;
            var target = actorContainer.GetSummoner(changedParam.Team);

            // Our own summoner fainting is ignored. Only the enemy summoner triggers the
            // explanation.
            if (target == null || target.Team == MyInfo.Instance.Team)
            {
                return;
            }

            CoroutineManager.StartCoroutine(ZoomFaintedSummoner(target));
        }

        private void OnGotMonsterDeadDamage(EventParamType param)
        {
            _damageParam = param as OnGotMonsterDeadDamageParam;
        }

        private IEnumerator ZoomFaintedSummoner(Actor faintedSummoner)
        {
            // Passing true asks the step to hold turn end until the matching false call at the end
            // of the sequence.
            OnStopTurnEnd?.Invoke(true);
            Time.timeScale = 0.0f;

            var cameraPosition = CameraManager.Instance.Director.transform.position;
            // Moves the camera to x 0 and z 8.8 while keeping its current height.
            yield return CameraManager.Instance.Director.MoveTo(0.3f, new Vector3(0.0f, cameraPosition.y, 8.8f), true);

            // Anchors the message 6 units along +z from the summoner.
            TutorialMessage.Instance.OnShowPopMessage(faintedSummoner.transform.position + Vector3.forward * 6.0f, Localizing.Instance.GetValue("UI.InGame.MissionInfo.MonsterDeadDamage"));
            yield return new WaitForSecondsRealtime(2.0f);

            TutorialMessage.Instance.OnHidePopMessage();
            yield return CameraManager.Instance.Director.Return(0.3f, true);

            var task = TutorialMessage.Instance.OnMonsterDeadDamage(_damageParam.MaxHp, _damageParam.CurrentHp, _damageParam.Damage, true);
            var startTime = Time.unscaledTime;

            // The lambda stays true while the gauge task has not ended and fewer than 3 unscaled
            // seconds have passed. Example: with startTime 10.0, it turns false when the task ends
            // or once unscaledTime passes 13.0.
            yield return new Utility.WaitUntil(() => { return task.IsEnd != true && (startTime + 3.0f) > Time.unscaledTime; });

            // Forces the gauge off in case the 3-second cap ended the wait first. Resetting IsEnd
            // leaves the task flag false afterwards.
            TutorialMessage.Instance.ForceHideMonsterDeadGauge();
            task.IsEnd = false;
            EventSystem.Instance.SendMessage(EventAttributeType.OnTutorial2MonsterDeadEnd, new EventParamType() { });

            Time.timeScale = 1.0f;
            OnStopTurnEnd?.Invoke(false);
            OnClearCondition?.Invoke(this);
        }
    }
}
