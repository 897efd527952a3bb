using System.Collections.Generic;
using Events;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Achievement
{
	/// <summary>
	/// 플랫폼 업적 컨트롤러 클래스
	/// </summary>
	public class GpgsAchievementController : IAchievementController
	{
		/// <summary>
		/// Set before the load starts, so a second Initialize returns early even if the platform
		/// load has not called back yet.
		/// </summary>
		private bool _initialized = false;

		private readonly string LogPrefix = "[PlatformAchievement]";

		/// <summary>
		/// 플랫폼 업적 Id별 업적 객체. 플랫폼별로 업적 Id가 다를 수 있으므로 키(key)는 payload 패키지에서 호환되는 키를 사용한다
		/// </summary>
		private Dictionary<string/*PlatformDependentKey*/, IAchievement> _achievements = new Dictionary<string, IAchievement>();

		/// <summary>
		/// 플랫폼 업적 Id별 진행 셋 값. 현재는 진행율(percent)로 받지만 GPGS와 GameCenter에서 API 인자는 진행율이므로 이렇게 인터페이스를 맞춘다.
		/// 플랫폼별로 업적 Id가 다를 수 있으므로 키(key)는 payload 패키지에서 호환되는 키를 사용한다
		/// </summary>
		private Dictionary<string/*PlatformDependentKey*/, double /*0 ~ 100 percentage*/> _progressValues = new Dictionary<string, double>();

		/// <summary>
		/// 플랫폼 업적 컨트롤러 초기화.
		/// </summary>
		public void Initialize()
		{
			Debug.Log($"{LogPrefix}Initialize"); 
			
			// Repeated calls only log and return; the achievement list is requested once per
			// controller.
			if (_initialized)
			{
				return;
			}
			_initialized = true;
			LoadAchievements();
		}

		private void Log(string str)
		{
			Debug.Log(str);
		}

		/// <summary>
		/// Before initialization, lookup misses are expected and logged as plain messages; after
		/// it, the same misses are reported as errors.
		/// </summary>
		private void LogError(string str)
		{
			//업적 기능이 개선되어 업적 로드에 실패한 경우를 제외하고 초기화 전에 업적 기능을 요청한다면 오류를 출력하도록 로깅을 개선
			if (_initialized)
			{
				Debug.LogError(str);
			}
			else
			{
				Debug.Log(str);
			}
		}

		/// <summary>
		/// 업적 로드
		/// </summary>
		public void LoadAchievements()
		{
			Log($"{LogPrefix}Try Load Achievements, user authenticated : {UnityEngine.Social.localUser.authenticated}");

			// The callback runs when the platform answers; until then both dictionaries are empty
			// and lookups fall back to 0 or are skipped.
			UnityEngine.Social.LoadAchievements(achievements =>
			{
				Log($"{LogPrefix}Achievement list :");

				foreach (IAchievement achievement in achievements)
				{
					#region IAchievement 객체 저장

					// A duplicate id keeps the first entry and only logs, so reloading never
					// replaces objects that were already stored.
					if (_achievements.ContainsKey(achievement.id))
					{
						LogError($"Already contains Achievement {achievement.id}!");
					}
					else
					{
						_achievements.Add(achievement.id, achievement);
					}

					#endregion

					#region 업적 진행률 셋 저장

					if (_progressValues.ContainsKey(achievement.id))
					{
						LogError($"Already contains ProgressValue {achievement.id}");
					}
					else
					{
						_progressValues.Add(achievement.id, achievement.percentCompleted);
					}

					#endregion
				}

				// Listeners are told the list is ready only after both dictionaries are filled,
				// including when the platform returned no achievements.
				EventSystem.Instance.SendMessage(EventAttributeType.OnPlatformAchievementLoaded, new EventParamType());
				LogAchievements();
			});
		}


		/// <summary>
		/// 플랫폼별 업적 UIs을 표시
		/// </summary>
		public void ShowAchievementBoard()
		{
			UnityEngine.Social.ShowAchievementsUI();
			LogAchievements();
		}

		/// <summary>
		/// 로다 업적 객체가 들고 있는 모든 업적 출력
		/// </summary>
		public void LogAchievements()
		{
			foreach (KeyValuePair<string, IAchievement> pair in _achievements)
			{
				IAchievement achievement = pair.Value;
				Log($"{LogPrefix}{achievement.id} completed : {achievement.completed}, percentCompleted : {achievement.percentCompleted}, " +
				    $"lastReportedDate :{achievement.lastReportedDate}");
			}
		}

		/// <summary>
		/// 누적 업적 완료 스텝 시스템에서 플랫폼별 업적 표시 스텝을 반환
		/// 업적 디비 정의에 따라 NumericAchieveInfo.Sequenece 순으로 업적이 완료되어야 한다는 제약이 있다.
		/// 즉, 누적된 업적 대신 n회 도달과 같은 업적을 사용해야 한다.
		/// </summary>
		/// <param name="steps"></param>
		/// <returns></returns>
		public int GetNumericAchieveStep(List<NumericStep> steps)
		{
			//steps의 오름 차순으로 업적이 딜레이 되므로 업적을 미완료한 스텝 중 가장 낮은 스텝(단계)을 반환한다
			for (int i = 0; i < steps.Count; i++)
			{
				// Steps are assumed sorted ascending; the result is the index of the first step
				// below 100 percent. Example: progress 100, 100, 40 returns 2, and all complete
				// returns steps.Count.
				NumericStep step = steps[i];
				int number = step.Number;
				string key = GetPlatformDependentKey(step.Key);
				// An unknown key returns step 0, which can hide steps that were already completed.
				if (!_achievements.ContainsKey(key))
				{
					LogError($"{LogPrefix}{key} not found, number : {step.Number}");
					return 0;
				}

				double progress = _progressValues[key];
				if (progress >= 100f)
				{
					continue;
				}

				return i;
			}

			return steps.Count;
		}

		/// <summary>
		/// 플랫폼 업적 Id로 해당 업적이 누적하는 수치 값을 반환한다. 현재는 진행율 기반 구조이기 때문에 추정값이고 부정확 할 수 있다.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="maxValue"></param>
		/// <returns></returns>
		public int GetProgressNumber(string key, int maxValue)
		{
			key = GetPlatformDependentKey(key);
			// Unknown keys and keys read before the load finished both give 0.
			if (!_progressValues.ContainsKey(key))
			{
				return 0;
			}

			double percentage = _progressValues[key];
			// Converts the percentage back to a count. Example: 37.5 percent of maxValue 8 gives
			// 3.
			return Mathf.RoundToInt((float)(percentage / 100f * maxValue));
		}

		/// <summary>
		/// 플랫폼 업적 Id로 업적에 보고
		/// </summary>
		/// <param name="key"></param>
		public void Achieve(string key)
		{
			key = GetPlatformDependentKey(key);
			if (!_achievements.ContainsKey(key))
			{
				LogError($"{LogPrefix}Achievement not found, key : {key}");
				return;
			}

			// The local cache is updated before the report, so reads return 100 even if the report
			// fails.
			_progressValues[key] = 100d;

			IAchievement achievement = _achievements[key];
			achievement.percentCompleted = 100d;
			achievement.ReportProgress(succeed =>
			{
				Log($"{LogPrefix}Achieve {key} callback : {succeed}");
			});
		}

		/// <summary>
		/// 플랫폼 독립적 업적 서버 테이블 key를 플랫폼 종속적인 업적 키를 반환합니다.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private string GetPlatformDependentKey(string key)
		{
			// Currently returns the key unchanged; every lookup goes through here so a
			// per-platform mapping only needs changing in one place.
			return key;
		}


		/// <summary>
		/// 누적치 업적으로 report할 때 심리스하게 진행률을 반영하기 위해 100%가 되지 않는 상황이 있어 진행율 대신 number를 인자로 받게 수정
		/// </summary>
		/// <param name="key"></param>
		/// <param name="number">번호(NumericAchieveInfo.Number)</param>
		public void SetProgress(string key, int number, double progressPercentage)
		{
			Log($"{LogPrefix}Try set progress, key : {key}, number : {number}, progress : {progressPercentage}");
			key = GetPlatformDependentKey(key);
			if (!_achievements.ContainsKey(key))
			{
				LogError($"{LogPrefix}Achievement not found, key : {key}, progress ; {progressPercentage}");
				return;
			}

			IAchievement achievement = _achievements[key];
			// Completed achievements are not reported again, so progress can never go down once an
			// achievement is complete.
			if (achievement.completed)
			{
				return; // Skip if already complete
			}

			// number is only written to the log; the percentage alone is what gets stored and
			// reported.
			_progressValues[key] = progressPercentage;

			achievement.percentCompleted = progressPercentage;
			achievement.ReportProgress(succeed =>
			{
				Log($"{LogPrefix}SetProgress {key} callback : {succeed}");
			});
		}
	}
}
