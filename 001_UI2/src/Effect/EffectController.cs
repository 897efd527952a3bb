/*
 * Plays one effect made of several entities, one per mutation of the prefab. Attach, speed and
 * colour calls are passed to each live entity. Each Unity Update advances the clock, updates the
 * entities still playing, then checks whether the effect has ended.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Effect
{
	/// <summary>
	/// Holds the EffectMutationList of an effect prefab. InitEffect makes one entity per mutation
	/// and starts the playback; the effect finishes after PlayTime, or with a PlayTime of 0 once
	/// every entity has ended, and FinishEffect detaches what is left and calls OnFinishEffect.
	/// </summary>
	public class EffectController : MonoBehaviour, IController
	{
		public delegate void OnFinishEffectDelegate(EffectController ec);

		public event OnFinishEffectDelegate OnFinishEffect;

		/// <summary>
		/// Entities of the current playback. Every loop skips null entries because an entity object
		/// can be destroyed elsewhere.
		/// </summary>
		List<EffectEntity> _effectList = new List<EffectEntity>();
		/// <summary>
		/// Id handed to InitEffect and exposed through Serial.
		/// </summary>
		int _serial;

		public List<EffectMutation> EffectMutationList = new List<EffectMutation>();

		/// <summary>
		/// Seconds to play; 0 or less means play until every entity stops.
		/// </summary>
		public float PlayTime;

		float _elapsedTime;
		bool _isPlaying;

		public bool IsPlaying
		{
			get { return _isPlaying; }
		}

		public int Serial
		{
			get { return _serial; }
		}

		public void Update()
		{
			UpdateByTime(Time.deltaTime);
		}

		public void InitEffect(EffectPool pool, int serial)
		{
			_serial = serial;
			_isPlaying = true;
			_elapsedTime = 0;
			_effectList.Clear();

			for (int i = 0; i < EffectMutationList.Count; i++)
			{
				EffectMutation mutation = EffectMutationList[i];
				// Null slots in the mutation list are skipped, so the entity list can be shorter
				// than it.
				if (mutation == null)
					continue;

				// Each entity gets a new game object named after this one; it is not parented to
				// this object here.
				GameObject obj = new GameObject(gameObject.name + "_Effect");
				EffectEntity entity = obj.AddComponent<EffectEntity>();
				entity.Init(mutation, pool);

				_effectList.Add(entity);
			}
		}

		public void Attach(GameObject obj)
		{
			for (int i = 0; i < _effectList.Count; i++)
			{
				if (_effectList[i] != null)
					_effectList[i].Attach(obj);
			}
		}

		public void SetSpeed(float speed)
		{
			for (int i = 0; i < _effectList.Count; i++)
			{
				if (_effectList[i] != null)
					_effectList[i].SetSpeed(speed);
			}
		}

		public void ApplyTeamColor(Transform targetTransform, bool needLog)
		{
			for (int i = 0; i < _effectList.Count; i++)
			{
				if (_effectList[i] != null)
					_effectList[i].ApplyTeamColor(targetTransform, needLog);
			}
		}

		public void ApplyColor(Color color, bool includeChildren)
		{
			for (int i = 0; i < _effectList.Count; i++)
			{
				if (_effectList[i] != null)
					_effectList[i].ApplyColor(color, includeChildren);
			}
		}

		public void UpdateByTime(float delta)
		{
			if (!_isPlaying)
				return;

			_elapsedTime += delta;

			for (int i = 0; i < _effectList.Count; i++)
			{
				if (_effectList[i] != null && _effectList[i].IsPlaying)
					_effectList[i].UpdateEffect(delta);
			}

			// Checked after the entities update, so an entity that ended this frame already
			// counts.
			if (CheckEnded())
				FinishEffect(false);
		}

		bool CheckEnded()
		{
			// With a PlayTime, entities still playing are cut off at that time. Example: a
			// PlayTime of 1.5 ends on the first update where the elapsed time reaches 1.5.
			if (PlayTime > 0)
				return _elapsedTime >= PlayTime;

			for (int i = 0; i < _effectList.Count; i++)
			{
				if (_effectList[i] != null && _effectList[i].IsPlaying)
					return false;
			}

			// An empty list counts as ended, so with a PlayTime of 0 an effect without mutations
			// finishes on its first update.
			return true;
		}

		/// <summary>
		/// Ignored once stopped, so OnFinishEffect fires once per playback.
		/// </summary>
		public void FinishEffect(bool force)
		{
			if (!_isPlaying)
				return;

			for (int i = 0; i < _effectList.Count; i++)
			{
				// Only entities still playing are detached; those already finished are left alone.
				if (_effectList[i] != null && _effectList[i].IsPlaying)
					_effectList[i].Detach();
			}

			_effectList.Clear();
			_elapsedTime = 0;
			// Cleared before OnFinishEffect runs, so a handler may start a new playback with
			// InitEffect.
			_isPlaying = false;

			if (OnFinishEffect != null)
				OnFinishEffect(this);
		}
	}
}
