using UnityEngine;

namespace Effect
{
	/// <summary>
	/// One sound of an AudioController, made from an AudioMutation: its clip (or the localized clip
	/// at LocalizableClipPath) plays from DelayTime for PlayTime seconds; a looping one plays until
	/// Detach, and one with no PlayTime ends once it has started. Detach destroys the entity.
	/// </summary>
	public class AudioEntity : MonoBehaviour
	{
		AudioMutation _mutation;
		AudioClip _clip;
		float _elapsedTime;
		float _speed = 1f;
		bool _isPaused;
		bool _isPlaying;

		public AudioClip Clip
		{
			get { return _clip; }
		}

		public void Init(AudioMutation mutation)
		{
			_mutation = mutation;
			_clip = string.IsNullOrEmpty(mutation.LocalizableClipPath)
				? mutation.Clip
				: BundleManager.LoadLocalizable<AudioClip>(mutation.LocalizableClipPath);
			_elapsedTime = 0f;
			_isPaused = false;
			_isPlaying = false;
		}

		public void Attach(GameObject obj)
		{
			transform.SetParent(obj.transform, false);
			transform.localPosition = Vector3.zero;
		}

		public void Attach(Vector3 worldPos)
		{
			transform.position = worldPos;
		}

		public void SetSpeed(float speed)
		{
			_speed = speed;
		}

		public void UpdateAudio(float delta)
		{
			if (_isPaused)
				return;

			_elapsedTime += delta * _speed;

			if (!_isPlaying && _elapsedTime >= _mutation.DelayTime)
				_isPlaying = true;

			if (_isPlaying && !_mutation.IsLoop && _elapsedTime >= _mutation.DelayTime + _mutation.PlayTime)
				Detach();
		}

		public void Detach()
		{
			_isPlaying = false;
			Destroy(gameObject);
		}

		public void Pause()
		{
			_isPaused = true;
		}

		public void Resume()
		{
			_isPaused = false;
		}
	}
}
