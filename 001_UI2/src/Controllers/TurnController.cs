/*
 * Runs the per-turn countdown and turn counter, broadcasting remaining seconds through
 * OnChangeTurnRemainTime. OnChangeTurn sets the team, raises OnTurnChanged and counts the turn.
 * When Active, it also resets and seeds elapsed time from the server start time, and the
 * TimeElapseProcess coroutine then ticks it. Reset and OnArrowRelease raise a flag that ends that
 * coroutine, so a new one has to be started after each turn change. TimeOver jumps the clock to a
 * penalty point and damages the current team's summoner.
 */
using Common.StaticInfo;
using Common.Types;
using Cameras;
using DynamicInfo;
using Events;
using System;
using System.Collections;
using UnityEngine;
using Common.StaticData;

namespace Controllers
{
	public class TurnController
	{
		public int TurnElapsedSeconds { get { return _turnElapsedSeconds; } }
		/// <summary>
		/// Counts down from TotalTurnSeconds; for example, a total of 29 with 5 elapsed seconds
		/// gives 24.
		/// </summary>
		public int TurnRemainTime { get { return TotalTurnSeconds - _turnElapsedSeconds; } }
		public int TurnCount { get; private set; }
		public bool Active { get; set; } = true;

		public int TotalTurnSeconds;
		public Action OnTurnChanged;

		public bool IsCountDownEnded
		{
			get
			{
				return _gameStarted;
			}
		}

		ActorContainer _actorContainer;
		GameObject _shotTimer;
		TeamType _currentTeam;

		float _turnElapsedTime;
		int _turnElapsedSeconds;
		bool _gameStarted;
		bool _isArrowReleased;
		/// <summary>
		/// Stop request for TimeElapseProcess: Reset and OnArrowRelease set it, and the coroutine
		/// clears it when it starts and when it exits.
		/// </summary>
		bool _endTurnElapsedAlram;

		public void Init(ActorContainer actorContainer, int turnCount)
		{
			_actorContainer = actorContainer;
			TurnCount = turnCount;
			_gameStarted = false;
			Reset();

			// One less than the configured length, so 30 gives 29, which is also the first
			// remaining value broadcast after a reset.
			TotalTurnSeconds = StaticInfoManager.Instance.DamageInfo.TurnDamageInfo.TotalTurnSeconds - 1;
		}

		public void SetShotTimer(GameObject shotTimer)
		{
			_shotTimer = shotTimer;
		}

		public void SetShotMonster(Actor monster)
		{
			if (_shotTimer == null)
				return;

			if (monster == null)
			{
				_shotTimer.transform.SetParent(null);
				_shotTimer.SetActive(false);
			}
			else
			{
				_shotTimer.SetActive(true);
				_shotTimer.transform.SetParent(monster.transform);
				// Scale follows the monster's attack size; for example, AttackSize 100 gives 0.01
				// × 100 × 1.75 = 1.75.
				_shotTimer.transform.localScale = Vector3.one * 0.01f * monster.Info.MoveInfo.AttackSize * 1.75f;
				_shotTimer.transform.localPosition = Vector3.zero;
			}

		}

		public void OnChangeTurn(TeamType currentTeam, DateTime utcStartTime)
		{
			_currentTeam = currentTeam;

			OnTurnChanged?.Invoke();

			TurnCount++;

			Debug.Log(string.Format("[TurnController] OnChangeTurn : {0}, Total Turn Count : {1}", currentTeam, TurnCount));


			if (!Active)
				return;

			Reset();

			// Abs treats a start time 3.4 s away in either direction as 3.4 s elapsed; the
			// coroutine then moves straight to 3 whole seconds.
			_turnElapsedTime = Mathf.Abs((float)(utcStartTime - DateTime.UtcNow).TotalSeconds);

			Debug.Log(string.Format("TurnController Elapsed Diff : {0}", _turnElapsedTime));
		}

		public void OnStageEnd()
		{
			if (!Active)
				return;

			Reset();
		}

		public void OnArrowRelease()
		{
			if (_shotTimer != null)
				_shotTimer.SetActive(false);

			if (!Active)
				return;

			_isArrowReleased = true;

			// This is sent before the stop flag is raised, so the coroutine ends without
			// broadcasting over it.
			EventSystem.Instance.SendMessage(
				EventAttributeType.OnChangeTurnRemainTime,
				new OnChangeTurnRemainTimeParam(0, 0, _currentTeam));

			_endTurnElapsedAlram = true;
		}

		public void OnShot()
		{
			if (!Active)
				return;

			if (_shotTimer == null)
				return;

			_shotTimer.SetActive(false);
		}

		void Reset()
		{
			if (!Active)
				return;

			_turnElapsedTime = 0;
			_turnElapsedSeconds = 0;
			_isArrowReleased = false;
			// Setting the stop flag here ends any running TimeElapseProcess at its next check.
			_endTurnElapsedAlram = true;
		}

		public IEnumerator TimeElapseProcess()
		{
			if (!Active)
				yield break;

			_endTurnElapsedAlram = false;

			EventSystem.Instance.SendMessage(
				EventAttributeType.OnChangeTurnRemainTime,
				new OnChangeTurnRemainTimeParam(TurnRemainTime, TotalTurnSeconds, _currentTeam));

			while (true)
			{
				if (_endTurnElapsedAlram)
				{
					_endTurnElapsedAlram = false;
					yield break;
				}

				// Once the limit is reached, the clock freezes and the loop only waits for the
				// stop flag.
				if (TurnElapsedSeconds >= TotalTurnSeconds)
				{
					yield return null;
					continue;
				}

				// Accumulates frame time until it passes the next whole second, then stores it and
				// broadcasts once; for example, 2.98 + 0.05 = 3.03 moves the count from 2 to 3.
				if ((int)_turnElapsedTime <= _turnElapsedSeconds)
				{
					yield return null;
					_turnElapsedTime += Time.deltaTime;
				}
				else
				{
					_turnElapsedSeconds = (int)_turnElapsedTime;
					EventSystem.Instance.SendMessage(
						EventAttributeType.OnChangeTurnRemainTime,
						new OnChangeTurnRemainTimeParam(TurnRemainTime, TotalTurnSeconds, _currentTeam));
				}
			}
		}


		public void TimeOver(int deltaHp)
		{
			TurnEndWarningCameraShake();
			// Leaves one second less than the penalty interval; for example, a total of 29 and an
			// interval of 10 give elapsed 20 and 9 remaining.
			_turnElapsedSeconds = TotalTurnSeconds - StaticInfoManager.Instance.DamageInfo.TurnDamageInfo.PenaltyIntervalSeconds + 1;
			_turnElapsedTime = _turnElapsedSeconds;

			EventSystem.Instance.SendMessage(
				EventAttributeType.OnChangeTurnRemainTime,
				new OnChangeTurnRemainTimeParam(TurnRemainTime, TotalTurnSeconds, _currentTeam));



			Actor summoner = _actorContainer.GetSummoner(_currentTeam);
			summoner.ProcessDamage(summoner, deltaHp, ChangeHpReason.TimeOver);

			Effect.EffectManager.Instance.Attach(summoner.gameObject, summoner.Info.SummonerDirectingInfo?.Situation.TurnPenalty?.GetValue());

			EventSystem.Instance.SendMessage(
				EventAttributeType.OnTurnTimeOver,
				new OnTurnTimeOverParam(
					StaticInfoManager.Instance.DamageInfo.TurnDamageInfo.PenaltyIntervalSeconds,
					deltaHp,
					_currentTeam));
		}

		void TurnEndWarningCameraShake()
		{
			// There is no warning shake once the arrow has been released.
			if (_isArrowReleased || !Active)
				return;

			DirectingInfo dirInfo = StaticInfoManager.Instance.DirectingInfo;
			if (TurnRemainTime <= dirInfo.TurnEndWarningCameraShakeTime)
				CameraShaker.Instance.StartShake(dirInfo.CameraShakePreset.TurnEndWarningId);
		}
	}
}
