/*
 * Runs a mission as an ordered list of steps, each judged by condition objects built from the
 * step's ConditionInfo entries, plus mission-wide stepless conditions built once in Init.
 * ChangeStep builds the step's conditions and subscribes to their events. ClearCondition removes
 * each cleared condition and calls CheckAllCleared, which ends the mission after the last step or
 * schedules a reset to the next index. RequestReset releases all step conditions, then either
 * calls ChangeStep itself or raises OnRequestResetMission. While a reset or retry is pending,
 * ResetDone and _retryRequested make the clear, reset and end handlers ignore incoming events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.StaticData;
using Common.StaticData.Mission;
using Common.Types;
using DG.Tweening;
using Events;
using Input;
using Mission.Conditions;
using UI2.Mission;
using UnityEngine;
using Utility;

namespace Mission
{
    public class StepController : MonoBehaviour
    {
        /// <summary>
        /// Raised by RequestReset with the target index when that step has summons, a cooldown
        /// reset or a start MP. ResetDone stays false until ChangeStep runs for that step.
        /// </summary>
        public event Action<int> OnRequestResetMission;

        /// <summary>
        /// Raised after every stepless and step condition has been released; true when the last
        /// step was cleared.
        /// </summary>
        public event Action<bool> OnRequestEndMission;

        public event Action<bool> OnStopTurnEnd;

        private MissionEventHandler _eventHandler;

        private ArenaEntity _arenaEntity;

        private ActorContainer _actorContainer;

        private ArenaMissionInfo _info;

        public int CurrentStepIndex { get; private set; }

        /// <summary>
        /// Mission-wide conditions. CheckAllCleared only inspects _conditions, so these never block
        /// step advance. They act only through their reset, end and turn-end events.
        /// </summary>
        private List<AbstractCondition> _steplessConditions = new List<AbstractCondition>();

        private List<AbstractCondition> _conditions = new List<AbstractCondition>();

        /// <summary>
        /// True only while ChangeStep is building conditions. A condition that clears inside its
        /// own Init is counted in _waitingClearedConditionCount instead of running CheckAllCleared
        /// on a half-built list.
        /// </summary>
        private bool _conditionInitializing;

        private int _waitingClearedConditionCount;

        /// <summary>
        /// Set false by DelayRequestReset and restored by ChangeStep. While false, CheckAllCleared,
        /// ResetMission, EndMission and RetryProcess all return early.
        /// </summary>
        public bool ResetDone { get; private set; } = true;

        public bool TurnEndAvailable { get; private set; }

        /// <summary>
        /// Set by RetryProcess and cleared by ChangeStep, which then sends OnRetryMissionDone.
        /// </summary>
        private bool _retryRequested;

        /// <summary>
        /// Shown in InfinityBoss state messages. It rises with each retry or reset and returns to 0
        /// when a step advances.
        /// </summary>
        private int _retryCount;

        public void Init(ArenaEntity arenaEntity, ActorContainer actorContainer, ArenaMissionInfo missionInfo)
        {
            _arenaEntity = arenaEntity;
            _actorContainer = actorContainer;
            _info = missionInfo;
            CurrentStepIndex = 0;
            // This single handler is passed to every condition's Init.
            _eventHandler = gameObject.AddComponent<MissionEventHandler>();

            InitSteplessConditions();
        }

        private void InitSteplessConditions()
        {
            _steplessConditions.Clear();

            for (int i = 0; i < _info.SteplessConditions.Count; i++)
            {
                ConditionInfo conditionInfo = _info.SteplessConditions[i];

                AbstractCondition condition = ConditionFactory.Create(conditionInfo.Id);

                // An unknown id is logged and skipped, and the remaining entries are still built.
                if (condition == null)
                {
                    Debug.LogError(string.Format("Create condition failed, Id : {0}", conditionInfo.Id));
                    continue;
                }

                InitCondition(condition, conditionInfo);

                _steplessConditions.Add(condition);
            }
        }

        /// <summary>
        /// Rejects a second request while one is pending. The step's conditions are released at
        /// once, even when RetryProcess is deferred.
        /// </summary>
        public void Retry()
        {
            if (_retryRequested)
            {
                Debug.LogError("Already Retry step requested!");
                return;
            }

            ReleaseAllConditions();

            if (!_arenaEntity.ShotAllowable)
            {
                CoroutineManager.StartCoroutine(WaitForShotAllowableAndRetry());
                return;
            }

            RetryProcess();
        }

        /// <summary>
        /// Resumes once ShotAllowable becomes true.
        /// </summary>
        private IEnumerator WaitForShotAllowableAndRetry()
        {
            yield return new Utility.WaitUntil(() => _arenaEntity.ShotAllowable == false);

            RetryProcess();
        }

        /// <summary>
        /// Picks the step to restart. By default it is the current step. If that step has a
        /// "ClearInNTurnOrReset" condition with an Int2 parameter, the parameter value is used
        /// instead: for example, current step 3 with Int2 = 1 resets to step 1.
        /// </summary>
        private void RetryProcess()
        {
            if (!ResetDone)
            {
                Debug.Log("Reset not done.");
                return;
            }

            StepInfo step = _info.StepInfos[CurrentStepIndex];

            ConditionInfo conditionInfo = step.Conditions.Find(c => c.Id == "ClearInNTurnOrReset");
            int resetIndex = CurrentStepIndex;

            if (conditionInfo != null)
            {
                ConditionParam param =
                    conditionInfo.Params.Find(p => p.Type == ConditionParamType.ConditionParamInt2);

                // The presence check comes first so that GetInt only reads a parameter that
                // exists.
                if (param != null)
                {
                    resetIndex = ParamParser.GetInt(conditionInfo.Params, ConditionParamType.ConditionParamInt2);
                }
            }

            if (_info.MissionType == ArenaMissionType.InfinityBoss)
            {
                // Prefix increment, so the first retry shows 1.
                MissionStateMessage.Instance.OnShowStateMessage(MissionStateMessage.StateType.Retry, ++_retryCount);
            }

            // Set before RequestReset so that events raised while conditions are released are
            // ignored.
            _retryRequested = true;

            RequestReset(resetIndex);
        }

        public void OnDestroy()
        {
        }

        /// <summary>
        /// Builds the conditions for step index. Out-of-range indexes are rejected. It also refuses
        /// while old conditions remain, so callers must release them first, as RequestReset does.
        /// </summary>
        public void ChangeStep(int index)
        {
            if (_info.StepInfos.Count <= index)
            {
                Debug.LogError(string.Format("Invalid StepInfo count, {0}, Index : {1}", _info.StepInfos.Count, index));
                return;
            }

            if (_conditions.Count > 0)
            {
                Debug.LogError("Already condition exist!");
                return;
            }

            // Undoes the input block set by DelayRequestReset.
            UIRaycaster.Instance.ForceBlock = false;

            StepInfo step = _info.StepInfos[index];

            if (step.SkillCoolTimeReset)
            {
                _arenaEntity.ClearSkillCoolTimes();
            }

            _arenaEntity.ForceEndAllSkills();

            List<ConditionInfo> conditions = step.Conditions;

            // beforeIndex >= index tells the message whether this is a re-entry of the same or an
            // earlier step (retry or reset) or an advance.
            int beforeIndex = CurrentStepIndex;
            CurrentStepIndex = index;
            _conditionInitializing = true;
            for (int i = 0; i < conditions.Count; i++)
            {
                ConditionInfo info = conditions[i];

                AbstractCondition condition = ConditionFactory.Create(info.Id);

                if (condition == null)
                {
                    Debug.LogError(string.Format("Create condition failed, Id : {0}", info.Id));
                    continue;
                }

                // Added before InitCondition, so a condition that clears during Init is found and
                // removed by ClearCondition.
                _conditions.Add(condition);
                InitCondition(condition, info);
            }
            _conditionInitializing = false;

            Debug.Log(string.Format("ChangeStep, Index : {0}", index));

            if (step.Description != null)
            {
                MissionStateMessage.Instance.OnSetStepMessage(step.Description, _conditions, beforeIndex >= index);
            }
            else
            {
                MissionStateMessage.Instance.HideStepMessage();
            }

            // Restored before the retry flag is cleared and before CheckAllCleared runs, so that
            // their guards pass.
            ResetDone = true;

            if (_retryRequested)
            {
                _retryRequested = false;

                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(
                    EventAttributeType.OnRetryMissionDone,
                    new EventParamType());
            }

            // This is the deferred check. A step with no conditions advances at once, or ends the
            // mission if it is the last step. The same happens if any condition cleared during
            // init.
            if (_waitingClearedConditionCount > 0 || 0 == _conditions.Count)
            {
                _waitingClearedConditionCount = 0;

                CheckAllCleared();
            }
        }

        /// <summary>
        /// Subscribes before Init so that events raised inside Init reach this controller. OnFlag
        /// re-runs CheckAllCleared when a flaggable condition changes.
        /// </summary>
        private void InitCondition(AbstractCondition condition, ConditionInfo info)
        {
            condition.OnClearCondition += ClearCondition;
            condition.OnResetMission += ResetMission;
            condition.OnEndMission += EndMission;
            condition.OnStopTurnEnd += StopTurnEnd;

            condition.Init(info.Params, _eventHandler, _actorContainer, this);

            if (condition is IStartableCondition)
            {
                CoroutineManager.StartCoroutine((condition as IStartableCondition).Start());
            }

            if (condition is IFlagableCondition)
            {
                (condition as IFlagableCondition).OnFlag += CheckAllCleared;
            }
        }

        /// <summary>
        /// Unsubscribes before Release, so events a condition raises while releasing are not
        /// handled.
        /// </summary>
        private void ReleaseCondition(AbstractCondition condition)
        {
            condition.OnClearCondition -= ClearCondition;
            condition.OnResetMission -= ResetMission;
            condition.OnEndMission -= EndMission;
            condition.OnStopTurnEnd -= StopTurnEnd;

            condition.Release();

            if (condition is IFlagableCondition)
            {
                (condition as IFlagableCondition).OnFlag -= CheckAllCleared;
            }
        }

        private void ReleaseAllConditions()
        {
            for (int i = 0; i < _conditions.Count; i++)
            {
                AbstractCondition item = _conditions[i];
                ReleaseCondition(_conditions[i]);
            }

            _conditions.Clear();
        }

        /// <summary>
        /// Called by a condition when it is satisfied. It is removed from whichever list holds it.
        /// </summary>
        private void ClearCondition(AbstractCondition condition)
        {
            Debug.Log(string.Format("ClearCondition, {0}", condition));

            ReleaseCondition(condition);

            if (_conditions.Contains(condition))
            {
                _conditions.Remove(condition);
            }

            if (_steplessConditions.Contains(condition))
            {
                _steplessConditions.Remove(condition);
            }

            if (false == _conditionInitializing)
            {
                CheckAllCleared();
            }
            else
            {
                _waitingClearedConditionCount++;
            }
        }

        /// <summary>
        /// Returns early during a retry or reset, and always for AIMatchMissionInfo. The step
        /// counts as cleared when every remaining condition is of type OnlyFail and none of them is
        /// a flaggable condition whose Flag is false.
        /// </summary>
        private void CheckAllCleared()
        {
            if (_retryRequested || !ResetDone || _info is AIMatchMissionInfo)
            {
                return;
            }

            bool isAllCleared = _conditions.FindAll(c => c.Type != ConditionType.OnlyFail).Count == 0;
            isAllCleared = isAllCleared
                           && _conditions.Where(f => f is IFlagableCondition && !(f as IFlagableCondition).Flag).Count() ==
                           0;

            if (isAllCleared == false)
            {
                return;
            }

            // The last index ends the mission as cleared. Any other index schedules a reset to
            // CurrentStepIndex + 1.
            if (_info.StepInfos.Count == CurrentStepIndex + 1)
            {
                EndMission(true);
            }
            else
            {
                var delayTime = 0f;

                // For InfinityBoss from step 1 onward, when the step has a description, the Next
                // message shows the retry count. The count is then zeroed and the reset waits 2
                // seconds.
                if (_info.MissionType == ArenaMissionType.InfinityBoss &&
                    CurrentStepIndex >= 1 &&
                    _info.StepInfos[CurrentStepIndex].Description != null)
                {
                    if (_info.Id < 103)
                    {
                        _retryCount = 999;
                    }

                    MissionStateMessage.Instance.OnShowStateMessage(MissionStateMessage.StateType.Next, _retryCount);
                    _retryCount = 0;
                    delayTime = 2f;
                }

                Debug.Log("DelayRequestReset, " + (CurrentStepIndex + 1));
                CoroutineManager.StartCoroutine(DelayRequestReset(CurrentStepIndex + 1, delayTime));
            }
        }

        /// <summary>
        /// The input block and ResetDone = false take effect immediately, even with zero delay.
        /// This shuts out further clears, resets and ends until ChangeStep restores both.
        /// </summary>
        private IEnumerator DelayRequestReset(int index, float delayTime)
        {
            UIRaycaster.Instance.ForceBlock = true;
            ResetDone = false;

            if (delayTime > 0f)
            {
                yield return new WaitForSeconds(delayTime);
            }

            RequestReset(index);
        }

        /// <summary>
        /// Releases the current conditions, calling OnClearStep first only when moving forward.
        /// Example: current 2, index 3 notifies each condition, while a retry to 2 does not.
        /// </summary>
        private void RequestReset(int index)
        {
            for (int i = 0; i < _conditions.Count; i++)
            {
                if (CurrentStepIndex < index)
                {
                    _conditions[i].OnClearStep();
                }

                ReleaseCondition(_conditions[i]);
            }

            _conditions.Clear();

            if (_info.StepInfos.Count <= index)
            {
                Debug.LogError(string.Format("Invalid reset index, {0}", index));
                return;
            }

            Debug.Log(string.Format("RequestReset, Index : {0}", index));

            StepInfo step = _info.StepInfos[index];

            // A step with no summons, no cooldown reset and StartMp of -1 needs no arena reset, so
            // ChangeStep runs directly.
            if (0 == step.SummonInfos.Count
                && false == step.SkillCoolTimeReset
                && -1 == step.StartMp)
            {
                ChangeStep(index);
            }
            else if (null != OnRequestResetMission)
            {
                OnRequestResetMission(index);
            }
        }

        /// <summary>
        /// A reset requested by a condition. It is ignored while a retry or reset is pending.
        /// InfinityBoss shows the Reset message with the incremented count and delays 2 seconds.
        /// </summary>
        private void ResetMission(int stepIndex)
        {
            if (_retryRequested || false == ResetDone)
            {
                return;
            }

            var delayTime = 0f;
            if (_info.MissionType == ArenaMissionType.InfinityBoss)
            {
                MissionStateMessage.Instance.OnShowStateMessage(MissionStateMessage.StateType.Reset, ++_retryCount);
                delayTime = 2f;
            }

            CoroutineManager.StartCoroutine(DelayRequestReset(stepIndex, delayTime));
        }

        /// <summary>
        /// Ignored while a retry or reset is pending. All conditions are released before the event
        /// is raised, so none can fire afterward.
        /// </summary>
        private void EndMission(bool isCleared)
        {
            if (_retryRequested || false == ResetDone)
            {
                return;
            }

            Debug.Log(string.Format("RequestEndMission, IsCleared : {0}", isCleared));

            for (int i = 0; i < _steplessConditions.Count; i++)
            {
                ReleaseCondition(_steplessConditions[i]);
            }

            _steplessConditions.Clear();

            for (int i = 0; i < _conditions.Count; i++)
            {
                ReleaseCondition(_conditions[i]);
            }

            _conditions.Clear();

            if (null != OnRequestEndMission)
            {
                OnRequestEndMission(isCleared);
            }
        }

        /// <summary>
        /// Forwards the request, then records its inverse in TurnEndAvailable.
        /// </summary>
        private void StopTurnEnd(bool stop)
        {
            if (null != OnStopTurnEnd)
            {
                OnStopTurnEnd(stop);
            }

            TurnEndAvailable = !stop;
        }
    }
}
