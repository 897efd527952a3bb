/*
 * Plays a set of AudioMutation entries by spawning one AudioEntity GameObject per mutation in
 * InitAudio, or one random mutation when RandomPlay is set. Update advances elapsed time and
 * forwards the frame delta to each entity until CheckEnded reports the end: either PlayTime has
 * elapsed or, when PlayTime is not positive, every entity is destroyed. FinishAudio then detaches
 * the entities, resets state and raises OnFinishAudio, and Detach takes the same path. Attach,
 * SetSpeed, Pause and Resume forward to every entity in the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Effect
{
	/// <summary>
	/// AudioList 를 가지는 MonoBehaviour입니다.
	/// 오디오 엔티티는 InitAudio 시점에 생성되며, 재생이 종료되면 Detach합니다.
	/// </summary>
	public class AudioController : MonoBehaviour, IController
	{
		public delegate void OnStartAudioDelegate(AudioController ec);
		public delegate void OnFinishAudioDelegate(AudioController ec);

		/// <summary>
		/// Audio 재생 시작 시 콜백 메소드
		/// </summary>
		public event OnStartAudioDelegate OnStartAudio;
		/// <summary>
		/// Audio 재생이 완료되었을 때 콜백 메소드
		/// </summary>
		public event OnFinishAudioDelegate OnFinishAudio;

		/// <summary>
		/// Entries read as null once their GameObjects are destroyed, which CheckEnded relies on
		/// when PlayTime is not positive.
		/// </summary>
		List<AudioEntity> _audioList = new List<AudioEntity>();
		int _serial;

		public List<AudioMutation> AudioMutationList = new List<AudioMutation>();

		/// <summary>
		/// Positive values end playback after that many seconds; zero or less waits for the
		/// entities instead.
		/// </summary>
		public float PlayTime;
		/// <summary>
		/// Window used by AudioDuplicationManager; zero turns duplicate checking off.
		/// </summary>
		public float IgnoreDuplicateTime;

		public bool RandomPlay;
		public bool DetachWhenFinish = true;
		/// <summary>
		/// Nothing here changes it from 1, and SetSpeed only forwards to entities, so ElapsedTime
		/// and PlayTime use unscaled frame time.
		/// </summary>
		float _currentSpeed = 1f;
		float _elapsedTime;
		bool _isPlaying;
		bool _isPaused;
		
		public bool IsPlaying
		{
			get
			{
				return _isPlaying;
			}
		}

		public int Serial
		{
			get
			{
				return _serial;
			}
		}

		/// <summary>
		/// 오디오 재생 경과 시간
		/// </summary>
		public float ElapsedTime
		{
			get
			{
				return _elapsedTime;
			}
		}

		public void Update()
		{
			UpdateByTime(Time.deltaTime);
		}

		public void Detach()
		{
			FinishAudio(true);
		}

        public void Attach(GameObject obj)
        {
			for (int i = 0; i < _audioList.Count; i++)
			{
				AudioEntity entity = _audioList[i];
				if (entity == null)
				{
					_audioList.RemoveAt(i);
					continue;
				}

				entity.Attach(obj);				
			}

		}
        public void Attach(Vector3 worldPos)
        {
			for (int i = 0; i < _audioList.Count; i++)
			{
				AudioEntity entity = _audioList[i];
				if (entity == null)
				{
					_audioList.RemoveAt(i);
					continue;
				}

				entity.Attach(worldPos);
			}
		}

		public void SetSpeed(float speed)
		{
			for (int i = 0; i < _audioList.Count; i++)
			{
				AudioEntity entity = _audioList[i];
				if (entity == null)
				{
					_audioList.RemoveAt(i);
					continue;
				}

				entity.SetSpeed(speed);
			}
		}

        public void InitAudio(int serial)
		{
			_serial = serial;
			_isPlaying = true;
			_elapsedTime = 0;
			_audioList.Clear();

			if (RandomPlay && AudioMutationList.Count > 0)
			{
				// The int overload excludes the maximum, so three mutations give index 0, 1 or 2.
				int index = Random.Range(0, AudioMutationList.Count);
				InitEntity(AudioMutationList[index]);
			}
			else
			{
				for (int i = 0; i < AudioMutationList.Count; i++)
				{
					AudioMutation audio = AudioMutationList[i];
					InitEntity(audio);
				}
			}


			if (OnStartAudio != null)
				OnStartAudio(this);
		}

		void InitEntity(AudioMutation mutation)
		{
			if (mutation == null)
				return;

			// Each entity gets its own root GameObject, named after this one with an _Audio
			// suffix.
			GameObject obj = new GameObject(base.gameObject.name + "_Audio");
			AudioEntity entity = obj.AddComponent<AudioEntity>();
			entity.Init(mutation);

			_audioList.Add(entity);
		}

		public void UpdateByTime(float realDelta)
		{
			if (!_isPlaying)
			{
				return;
			}

			float delta = realDelta * _currentSpeed;
			_elapsedTime += delta;

			// The end check runs after adding the delta and before updating entities, so the final
			// frame's delta never reaches them.
			if (CheckEnded())
			{
				FinishAudio(false);
				return;
			}

			for (int i = 0; i < _audioList.Count; i++)
			{
				AudioEntity entity = _audioList[i];
				if (entity == null)
					continue;

				entity.UpdateAudio(delta);
			}
		}

		bool CheckEnded()
		{
			if (PlayTime <= 0)
			{
				for (int i = 0; i < _audioList.Count; i++)
				{
					if (_audioList[i] != null)
						return false;
				}
				// An empty list counts as finished, so with no mutations playback ends on the
				// first update.
				return true;
			}

			if (PlayTime > 0 && _elapsedTime >= PlayTime)
			{
				return true;
			}

			return false;
		}

		public void FinishAudio(bool force)
		{
			// Returns when neither playing nor paused, so OnFinishAudio is raised once per play.
			if (!_isPlaying && !_isPaused)
				return;

			for (int i = 0; i < _audioList.Count; i++)
			{
				if (_audioList[i] == null)
					continue;

				_audioList[i].Detach();
			}

			_elapsedTime = 0;
			_isPlaying = false;
			_isPaused = false;

			if (OnFinishAudio != null)
				OnFinishAudio(this);
		}

		/// <summary>
		/// Pausing clears _isPlaying and marks the controller as paused, so a FinishAudio issued while paused still finishes.
		/// </summary>
		public void Pause()
		{
			_isPlaying = false;
			_isPaused = true;
			for (int i = 0; i < _audioList.Count; i++)
			{
				if (_audioList[i] == null)
					continue;

				_audioList[i].Pause();
			}
		}

		public void Resume()
		{
			_isPlaying = true;
			_isPaused = false;
			for (int i = 0; i < _audioList.Count; i++)
			{
				if (_audioList[i] == null)
					continue;

				_audioList[i].Resume();
			}
		}
	}
}
