using UnityEngine;
using Utility;

namespace Effect
{
	/// <summary>
	/// One visual effect of an EffectController, made from an EffectMutation. Once StartTime has
	/// passed it takes an instance of the prefab from the pool and puts it on the bone named
	/// BoneName of the attached object (the object itself when there is none), at the mutation's
	/// offset, rotation and scale; a frozen position or rotation then stays where it started. A
	/// looping effect lasts until Detach, any other one PlayTime seconds. Detach returns the
	/// instance to the pool and destroys the entity.
	/// </summary>
	public class EffectEntity : MonoBehaviour
	{
		EffectMutation _mutation;
		EffectPool _pool;
		Transform _parent;
		GameObject _instance;

		float _elapsedTime;
		float _speed = 1f;
		bool _isPlaying;

		Vector3 _startPosition;
		Quaternion _startRotation;

		Transform _teamColorTarget;
		bool _teamColorNeedLog;
		Color? _color;
		bool _colorIncludeChildren;

		public bool IsPlaying
		{
			get { return _isPlaying; }
		}

		public void Init(EffectMutation mutation, EffectPool pool)
		{
			_mutation = mutation;
			_pool = pool;
			_elapsedTime = 0f;
			_isPlaying = true;
		}

		public void Attach(GameObject obj)
		{
			_parent = string.IsNullOrEmpty(_mutation.BoneName) ? obj.transform : obj.transform.FindRecursive(_mutation.BoneName) ?? obj.transform;
		}

		public void SetSpeed(float speed)
		{
			_speed = speed;
		}

		public void UpdateEffect(float delta)
		{
			if (!_isPlaying)
				return;

			_elapsedTime += delta * _speed;

			if (_instance == null)
			{
				if (_elapsedTime < _mutation.StartTime)
					return;

				Play();
				if (_instance == null)
					return;
			}

			if (_mutation.FreezePosition)
				_instance.transform.position = _startPosition;
			if (_mutation.FreezeRotation)
				_instance.transform.rotation = _startRotation;

			if (!_mutation.IsLoop && _elapsedTime >= _mutation.StartTime + _mutation.PlayTime)
				Detach();
		}

		public void Detach()
		{
			_isPlaying = false;

			if (_instance != null)
			{
				_pool.Return(_instance);
				_instance = null;
			}

			Destroy(gameObject);
		}

		public void ApplyTeamColor(Transform targetTransform, bool needLog)
		{
			_teamColorTarget = targetTransform;
			_teamColorNeedLog = needLog;

			if (_instance != null)
				ApplyTeamColor();
		}

		public void ApplyColor(Color color, bool includeChildren)
		{
			_color = color;
			_colorIncludeChildren = includeChildren;

			if (_instance != null)
				ApplyColor();
		}

		void Play()
		{
			_instance = _pool.Take(_mutation.EffectPrefab);
			if (_instance == null)
			{
				_isPlaying = false;
				Destroy(gameObject);
				return;
			}

			_instance.SetActive(true);
			_instance.transform.SetParent(_parent, false);
			_instance.transform.localPosition = _mutation.Offset;
			_instance.transform.localRotation = Quaternion.Euler(_mutation.Rotation);
			if (_mutation.Scale != Vector3.zero)
				_instance.transform.localScale = _mutation.Scale;

			_startPosition = _instance.transform.position;
			_startRotation = _instance.transform.rotation;

			if (_teamColorTarget != null)
				ApplyTeamColor();
			if (_color.HasValue)
				ApplyColor();
		}

		void ApplyTeamColor()
		{
			foreach (var applier in _instance.GetComponentsInChildren<TeamColorApplier>(true))
			{
				var particle = applier.GetComponent<ParticleSystem>();
				if (particle != null)
					applier.Apply(_teamColorTarget, particle, _teamColorNeedLog);
			}
		}

		void ApplyColor()
		{
			var particles = _colorIncludeChildren
				? _instance.GetComponentsInChildren<ParticleSystem>(true)
				: _instance.GetComponents<ParticleSystem>();

			foreach (var particle in particles)
			{
				var main = particle.main;
				main.startColor = _color.Value;
			}
		}
	}
}
