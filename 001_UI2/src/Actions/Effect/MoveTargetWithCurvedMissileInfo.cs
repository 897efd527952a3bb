/*
 * Moves a curved, optionally homing missile from an owner's launch point toward a target
 * GameObject. An effect can be attached early with AttachEffectFirst; while waiting, Update keeps
 * the mover pinned to the launch point. Go sets the target, damage, a random landing offset and
 * the initial horizontal direction; after StartTime the missile enters Shoot. It flies straight
 * until HomingStartTime, then steers toward the target, either by rotating the model or by
 * blending the travel vector. Arrive detaches the effects, reports the target and damage through
 * OnArrived, and returns to Wait.
 */
using UnityEngine;

using Common.StaticData;
using Common.StaticData.Action;

using Effect;

using Utility;
using Common.Types;

namespace Actions.Effect
{
	public class MoveTargetWithCurvedMissileInfo
	{
		/// <summary>
		/// The target passed here is null when the missile ends by flying without a target.
		/// </summary>
		public delegate void OnArrivedFunc(GameObject target, float damage);

		GameObject _owner = null;
		Actor _ownerActor = null;
		GameObject _target = null;
		GameObject _moveObj = null;
		/// <summary>
		/// The random landing offset around the target, in the XZ plane.
		/// </summary>
		Vector3 _offset = Vector3.zero;

		bool _isStrong = false;
		CurvedMissileInfo _info = null;
		VAPathInfo _overrideEffectPath = null;
		VAPathInfo _overrideStrongEffectPath = null;

		float _damage = 0.0f;
		float _speed = 0.0f;
		float _timeCheck = 0.0f;
		/// <summary>
		/// Time spent homing with a null target; once it passes 2s, the missile arrives.
		/// </summary>
		float _noTargetTime = 0.0f;
		int _currentSpeedIndex = 0;
		
		int _effectSerial = 0;
		int _moveStartEffectSerial = 0;
		private bool _isRotationModel = true;

		/// <summary>
		/// The horizontal flight direction. In the non-rotating mode it is the actual travel
		/// vector, and homing blends it toward the target.
		/// </summary>
		Vector3 shotDirFromInfo;

		State _currentState = State.Wait;

		public OnArrivedFunc OnArrived = null;
		
		/// <summary>
		/// Without a specificParent, the mover is a root object.
		/// </summary>
		public MoveTargetWithCurvedMissileInfo(CurvedMissileInfo info, GameObject specificParent = null)
		{
			_moveObj = new GameObject("curved");

			if (specificParent != null)
				_moveObj.transform.SetParent(specificParent.transform);
			_moveObj.transform.localRotation = Quaternion.identity;
			
			_info = info;
			
			_currentState = State.Wait;
		}

		public GameObject Owner
		{
			get { return _owner; }
		}

		/// <summary>
		/// The override paths take precedence over the info paths. A nonzero _effectSerial stops
		/// the Ready→Shoot transition from attaching a second effect.
		/// </summary>
		public void AttachEffectFirst(GameObject owner, bool isStrong, VAPathInfo overrideEffectPath = null, VAPathInfo overrideStrongEffectPath = null)
		{
			_owner = owner;

			_ownerActor = _owner.GetComponent<Actor>();
			_isStrong = isStrong;
			_overrideEffectPath = overrideEffectPath;
			_overrideStrongEffectPath = overrideStrongEffectPath;

			_timeCheck = 0.0f;
			_noTargetTime = 0.0f;

			_moveObj.transform.position = _owner.transform.position;
            if (_ownerActor != null)
                _moveObj.transform.position += _ownerActor.GetOffset(_info.StartOffset);
            else
                _moveObj.transform.position += new Vector3(_info.StartOffset.X, 0, _info.StartOffset.Y);
			_moveObj.transform.localRotation = Quaternion.identity;
			var _overridePath = _isStrong ? (_overrideStrongEffectPath ?? _info.StrongEffectPath?.GetValue()) : (_overrideEffectPath ?? _info.EffectPath?.GetValue());
			_effectSerial = EffectManager.Instance.Attach(_moveObj, _overridePath);
			EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner);
		}

		public void Go(GameObject owner, GameObject target, float damage, bool isStrong, float randomRate, Common.Types.TeamType team)
		{
			if (_info.IsRandomDirection)
            {
				shotDirFromInfo.x = Random.insideUnitCircle.x;
				shotDirFromInfo.z = Random.insideUnitCircle.y;
				shotDirFromInfo.Normalize();
			}
			else
			{
				// The direction is negated for any team other than Black; its y component is then
				// moved into z and y is zeroed, so it lies on the ground plane.
				shotDirFromInfo = team == TeamType.Black ? _info.ShotDirection.Convert() : -_info.ShotDirection.Convert();
				shotDirFromInfo.z = shotDirFromInfo.y;
				shotDirFromInfo.y = 0;
				shotDirFromInfo.Normalize();
			}

			_owner = owner;
			_target = target;
			_damage = damage;
			_currentState = State.Ready;
			_isStrong = isStrong;
			
			_ownerActor = _owner.GetComponent<Actor>();

			// targetSize falls back to 1 without an ActorBase. For example, randomRate 0.5 and
			// DefenseSize 2 give an offset within 1 unit of the target.
			float targetSize = 1f;
			var actorBase = target.GetComponent<ActorBase>();
			if (actorBase != null)
			{
				targetSize = actorBase.DefenseSize;
			}

			var targetOffset = UnityEngine.Random.insideUnitCircle * randomRate * targetSize;
			_offset = new Vector3(targetOffset.x, 0, targetOffset.y);

			_speed = 0.0f;
			_timeCheck = 0.0f;
			_currentSpeedIndex = 0;
		}

		/// <summary>
		/// Restarts the flight while keeping the owner, target, damage, offset and direction from
		/// the previous Go.
		/// </summary>
		public void GoToOutline(bool isStrong)
		{
			_currentState = State.Ready;
			_isStrong = isStrong;
			_speed = 0.0f;
			_timeCheck = 0.0f;
			_currentSpeedIndex = 0;
		}

		public void Update(float dt)
		{
			if (_currentState == State.Wait)
			{
				// While waiting with an early-attached effect, the mover follows the owner's
				// launch point each frame.
				if (_effectSerial != 0)
				{
					if (_owner != null)
					{
						_moveObj.transform.position = _owner.transform.position;
						if (_ownerActor != null)
							_moveObj.transform.position += _ownerActor.GetOffset(_info.StartOffset);
						else
							_moveObj.transform.position += new Vector3(_info.StartOffset.X, 0, _info.StartOffset.Y);
					}
				}

				return;
			}

			_timeCheck += dt;

			if (_currentState == State.Ready)
			{
				// The comparison is strict, so even a StartTime of 0 needs some positive time to
				// accumulate.
				if (_timeCheck > _info.StartTime)
				{
					_currentState = State.Shoot;
					_timeCheck = 0.0f;
					_noTargetTime = 0.0f;

					_moveObj.transform.localRotation = Quaternion.identity;
					_moveObj.transform.position = _owner.transform.position;
					if (_ownerActor != null)
						_moveObj.transform.position += _ownerActor.GetOffset(_info.StartOffset);
					else
						_moveObj.transform.position += new Vector3(_info.StartOffset.X, 0, _info.StartOffset.Y);

					if (_effectSerial == 0)
					{
						_effectSerial = EffectManager.Instance.Attach(_moveObj, _isStrong ? _info.StrongEffectPath?.GetValue() : _info.EffectPath?.GetValue());
						EffectManager.Instance.TryApplyTeamColor(_effectSerial, _owner);
					}
				}
			}

			if (_currentState != State.Shoot)
				return;

			// 이동 Param에 등록된 시간이 되었을 경우 가속시키자
			if (_currentSpeedIndex < _info.MoveParams.Count)
			{
				if (_timeCheck >= _info.MoveParams[_currentSpeedIndex].StartTime)
				{
					// The move-start effect is attached when an entry first raises the speed from
					// zero.
					if (_speed == 0 && _info.MoveParams[_currentSpeedIndex].MoveSpeed != 0)
                    {
						_moveStartEffectSerial = EffectManager.Instance.Attach(_moveObj, _info.MoveStartEffectPath?.GetValue());
						EffectManager.Instance.TryApplyTeamColor(_moveStartEffectSerial, _owner);
					}

					_speed += _info.MoveParams[_currentSpeedIndex].MoveSpeed;
					++_currentSpeedIndex;
				}
			}

			float moveDist = _speed * dt;

			// Before HomingStartTime, the missile flies straight along shotDirFromInfo (else
			// branch below).
			if (_timeCheck > _info.HomingStartTime)
			{
				if (_target == null)
				{
					if (_info.IsRotateModel)
					{
						_moveObj.transform.rotation = Quaternion.LookRotation(shotDirFromInfo);
						_moveObj.transform.Translate(Vector3.forward * moveDist);
					}
					else
					{
						_moveObj.transform.rotation = Quaternion.identity;
						_moveObj.transform.Translate(shotDirFromInfo * moveDist);
					}

					_noTargetTime += dt;
					if (_noTargetTime > 2.0f)
						Arrive();
				}
				else
				{
					var targetPos = _target.transform.position + _offset;
					Vector3 targetDirWithY = targetPos - _moveObj.transform.position;
					targetDirWithY.y = 0;
					targetDirWithY.Normalize();

					Vector3 nextPos = _moveObj.transform.position + targetDirWithY * moveDist;
					// The missile arrives when the next position is within one step of the target;
					// comparing squared lengths avoids a square root. For example, with moveDist
					// 0.5, it arrives once the next position is within 0.5 units.
					if ((nextPos - targetPos).sqrMagnitude <= Mathf.Pow(moveDist, 2))
					{
						Arrive();
						return;
					} 
					else
					{
						if (_info.IsRotateModel)
						{
							_moveObj.transform.Translate(Vector3.forward * moveDist);

							// The turn factor grows with time since homing began, so turns
							// tighten. For example, RotateSpeed 10, dt 0.02 and 0.5s of homing
							// give 0.1; Lerp clamps the factor at 1.
							float rotSpeed = _info.RotateSpeed * dt * (_timeCheck - _info.HomingStartTime);
							Quaternion rotSlerp = Quaternion.Lerp(_moveObj.transform.rotation,
								Quaternion.LookRotation(targetDirWithY), rotSpeed);
							_moveObj.transform.rotation = rotSlerp;
						}
						else
						{
							_moveObj.transform.Translate(shotDirFromInfo * moveDist);
							float RotSpeed = _info.RotateSpeed * dt * (_timeCheck - _info.HomingStartTime);
							shotDirFromInfo = Vector3.Lerp(shotDirFromInfo, targetDirWithY, RotSpeed);
							_moveObj.transform.rotation = Quaternion.identity;
						}
					}


					// After 3s of homing, or within 3 units (squared 9), the facing snaps straight
					// at the target.
					if (_timeCheck - _info.HomingStartTime > 3.0f
						|| (targetPos - _moveObj.transform.position).sqrMagnitude < 9)
					{
						if (_info.IsRotateModel)
							_moveObj.transform.rotation = Quaternion.LookRotation(targetDirWithY);
						else
							_moveObj.transform.rotation = Quaternion.identity;
					}
				}
			}
			else
			{
				if (_info.IsRotateModel)
				{
					_moveObj.transform.rotation = Quaternion.LookRotation(shotDirFromInfo);
					_moveObj.transform.Translate(Vector3.forward * moveDist);
				}
				else
				{
					_moveObj.transform.rotation = Quaternion.identity;
					_moveObj.transform.Translate(shotDirFromInfo * moveDist);
				}
			}
		}

		/// <summary>
		/// Zeroing both serials lets the next flight attach fresh effects. OnArrived runs before
		/// the state returns to Wait.
		/// </summary>
		void Arrive()
		{
			// 이펙트를 없앤다
			EffectManager.Instance.Detach(_effectSerial);
			EffectManager.Instance.Detach(_moveStartEffectSerial);

			_effectSerial = 0;
			_moveStartEffectSerial = 0;

			if (OnArrived != null)
				OnArrived(_target, _damage);
			
			_currentState = State.Wait;
		}

		enum State
		{
			Wait,
			Ready,
			Shoot,
		}
	}
}
