using System.Collections.Generic;

namespace Achievement
{
	/// <summary>
	/// 플랫폼 업적 컨트롤러 관리 클래스
	/// 구글 플레이와 게임센터의 업적 또는 리더보드 API 래핑 처리
	/// </summary>
	public class PlatformAchievementManager
	{
		/// <summary>
		/// Created on first access; the getter has no locking.
		/// </summary>
		private static PlatformAchievementManager _instance;
		
		/// <summary>
		/// PlatformAchievement 인스턴스
		/// </summary>
		public static PlatformAchievementManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new PlatformAchievementManager();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Guards against creating a second controller, which would request the achievement list a
		/// second time.
		/// </summary>
		private bool _initialized = false;

		/// <summary>
		/// 플랫폼간 업적 컨트롤러
		/// </summary>
		private IAchievementController _controller;

		/// <summary>
		/// 업적 시스템 초기화
		/// </summary>
		public void Initialize()
		{
			if (_initialized)
			{
				UnityEngine.Debug.LogError("Already initialzed!");
				return;
			}

			// The GPGS controller is the only implementation created here.
			_controller = new GpgsAchievementController();
			_initialized = true;
			LoadAchievements();
		}

		/// <summary>
		/// 플랫폼 업적 객체 로드
		/// </summary>
		private void LoadAchievements()
		{
			if (_controller == null)
			{
				return;
			}

			_controller.LoadAchievements();
		}


		/// <summary>
		/// 플랫폼별 업적 UIs을 표시
		/// </summary>
		public void ShowAchievementBoard()
		{
			if (_controller == null)
			{
				return;
			}

			_controller.ShowAchievementBoard();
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
			// Before Initialize every query falls back to step 0 and progress 0, and reports are
			// dropped.
			return _controller?.GetNumericAchieveStep(steps) ?? 0;
		}

		/// <summary>
		/// 플랫폼 업적 Id로 해당 업적이 누적하는 수치 값을 반환한다. 현재는 진행율 기반 구조이기 때문에 추정값이고 부정확 할 수 있다.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="maxValue"></param>
		/// <returns></returns>
		public int GetProgressNumber(string key, int maxValue)
		{
			return _controller?.GetProgressNumber(key, maxValue) ?? 0;
		}

		/// <summary>
		/// 플랫폼 업적 Id로 업적에 보고 
		/// </summary>
		/// <param name="key"></param>
		public void Achieve(string key)
		{
			if (_controller == null)
			{
				return;
			}

			_controller.Achieve(key);
		}

		public void SetProgress(string key, int number, double progressPercentage)
		{
			if (_controller == null)
			{
				return;
			}

			_controller.SetProgress(key, number, progressPercentage);
		}
	}
}
