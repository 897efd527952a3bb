using System;
using System.Collections.Generic;
using Utility;

namespace Achievement
{
	/// <summary>
	/// 로컬 업적 정보 클래스
	/// </summary>
	[Serializable]
	public class AchievementInfo
	{
		/// <summary>
		/// 로컬 업적 타입
		/// </summary>
		public LocalAchievementType Type;
		/// <summary>
		/// 달성 시점에 기록한 수치 값
		/// </summary>
		public int IntValue;
		/// <summary>
		/// 달성 시점
		/// </summary>
		public DateTime Time;
	}

	/// <summary>
	/// 로컬 업적 관리객체
	/// </summary>
	public class LocalAchievementManager
	{
		//업적 관리 PlayerPrefs의 저장 키
		private const string PrefsKey = "LocalAchievements";
		//관리 중인 업적 정보 사전
		private Dictionary<string, AchievementInfo> _achievements;
		/// <summary>
		/// 생성자
		/// </summary>
		public LocalAchievementManager()
		{
			// A missing or unreadable saved entry gives null and starts from an empty dictionary.
			_achievements = PlayerPrefsManager.Instance.Get(PrefsKey, (Dictionary<string, AchievementInfo>)null);
			if (_achievements == null)
			{
				_achievements = new Dictionary<string, AchievementInfo>();
			}
		}

		/// <summary>
		/// 업적 추가
		/// </summary>
		/// <param name="type">업적타입</param>
		/// <param name="value">달성 시점 기준 수치 값</param>
		/// <returns></returns>
		public bool Add(LocalAchievementType type, int value)
		{
			// The key is the enum name followed by the value, e.g. type Win with 10 gives "Win10".
			// Different types and values can produce the same string.
			string key = type + value.ToString();

			// Returns false without saving when the same type and value were already recorded.
			if (_achievements.ContainsKey(key))
			{
				return false;
			}

			AchievementInfo info = new AchievementInfo()
			{
				Type = type,
				IntValue = value,
				Time = DateTime.UtcNow,
			};

			_achievements.Add(key, info);
			Save();

			return true;
		}

		/// <summary>
		/// 누적되는 업적의 경우 특정 단계의 업적이 달성하면 이전 단계를 건너 뛴 업적도 달성 상태로 만든다.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool AddAll(LocalAchievementType type, int value)
		{
			bool added = false;
			string baseKey = type.ToString();
			DateTime time = DateTime.UtcNow;
			// Also fills every lower step down to 1, e.g. value 3 adds 3, 2 and 1. Entries that
			// already exist keep their original time. A value of 0 or less adds nothing.
			for (int i = value; i > 0; i--)
			{
				string key = baseKey + i;
				if (_achievements.ContainsKey(key))
				{
					continue;
				}

				_achievements.Add(key, new AchievementInfo()
				{
					Type = type,
					IntValue = i,
					Time = time
				});

				added = true;
			}

			// Saves once after the loop rather than once per step.
			if (added)
			{
				Save();
			}
			
			return added;
		}

		/// <summary>
		/// 업적 달성 정보 반환
		/// </summary>
		/// <param name="type">업적 타입</param>
		/// <param name="value">달성 시점 수치</param>
		/// <returns></returns>
		public AchievementInfo Get(LocalAchievementType type, int value)
		{
			string key = type + value.ToString();
			AchievementInfo value2;
			// Returns null when the achievement was never recorded.
			_achievements.TryGetValue(key, out value2);
			return value2;
		}

		/// <summary>
		/// PlayerPrefs에 사전 객체를 저장
		/// </summary>
		private void Save()
		{
			PlayerPrefsManager.Instance.Set(PrefsKey, _achievements);
		}
	}
}
