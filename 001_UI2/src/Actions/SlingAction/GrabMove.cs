/*
 * Runs a grab-and-pull sling action. When the frame in the first extend info comes, the owner
 * turns to that entry's target and a coroutine throws a line out to the target's edge, waits, then
 * pulls the owner along the same direction until it passes the last extend info's position.
 * UpdateAction only watches for the start frame. The coroutine moves by Time.deltaTime and clears
 * IsDoing when the pull ends. With no extend infos, activation ends the action at once.
 */
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData.SlingAction;
using Controllers;
using DynamicInfo;
using Effect;
using UnityEngine;
using Utility;

namespace Actions.SlingAction
{
	public class GrabMove : BaseSlingAction
	{
		private Common.StaticData.SlingAction.GrabMove _info;
		private MoveLiner _liner;
		private int _currentFrame;
		private ActorBase _target;
		private Vector3 _missilePos;
		private Vector3 _arrivedPos;
		/// <summary>
		/// Wait until the start frame matches. Call once the coroutine is launched, after which
		/// UpdateAction does nothing more.
		/// </summary>
		private State _currentState;
		private enum State
		{
			Wait,
			Call,
		}
		public GrabMove(Common.StaticData.SlingAction.GrabMove info)
		{
			_info = info;
		}
		public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			base.Init(owner, damageInfos, extendInfos);
			_liner = new MoveLiner(owner.gameObject);
		}
		public override void Activate(ActorBase activator)
		{
			base.Activate(activator);
			if (extendInfos.Count > 0)
				_currentState = State.Wait;
			else
				IsDoing = false;
		}
		public override void UpdateAction(int frameCount)
		{
			_currentFrame = frameCount;

			if (!IsDoing)
				return;

			if (_currentState == State.Wait)
			{
				// Exact equality, so the grab starts only on the one frame whose number matches.
				if (_currentFrame == extendInfos[0].Frame)
				{
					_currentState = State.Call;
					_target = extendInfos[0].Target;
					// The first extend info gives when to grab and whom, and the last one gives
					// where the pull stops.
					_arrivedPos = extendInfos[extendInfos.Count - 1].Position;
					owner.PlaySlingActionAnimation();
					ShowBodyEffect();
					owner.RotateByInfo(_info.RotateInfo, _target.transform);
					CoroutineManager.StartCoroutine(Shoot());
				}
			}
		}
		private IEnumerator Shoot()
		{
			yield return new WaitForSeconds(_info.StartTime);
			_missilePos = owner.transform.position;
			// The point on the target's defense radius that faces the owner: with the owner at
			// (0,0,10), the target at the origin and DefenseSize 2, it is (0,0,2).
			Vector3 targetOutlinePos = _target.transform.position + (owner.transform.position - _target.transform.position).normalized * _target.DefenseSize;
			Vector3 shootDir = (_target.transform.position - owner.transform.position).normalized;
			bool arrived = false;
			do
			{
				_missilePos += shootDir * _info.ThrowSpeed * Time.deltaTime;
				// A negative dot product means the tip has passed the outline point along
				// shootDir, so it is clamped there and the throw phase ends.
				if (Vector3.Dot(shootDir, targetOutlinePos - _missilePos) < 0)
				{
					arrived = true;
					_missilePos = targetOutlinePos;
				}
				_liner.Draw(owner.transform.position, _missilePos, _info.Offset.Y);
				yield return null;
			} while (!arrived);

			yield return new WaitForSeconds(_info.DelayTime);

			arrived = false;

			EffectManager.Instance.Attach(owner.gameObject, _info.ClientInfo.HitEffectPath?.GetValue());
			do
			{
				_liner.Draw(owner.transform.position, targetOutlinePos, _info.Offset.Y);
				owner.transform.position += shootDir * _info.PullingSpeed * Time.deltaTime;
				// The same overshoot test as the throw, now on the owner against the stop
				// position, which snaps the owner there and stops the line.
				if (Vector3.Dot(shootDir, _arrivedPos - owner.transform.position) < 0)
				{
					_liner.Stop();
					arrived = true;
					owner.transform.position = _arrivedPos;
				}
				yield return null;
			} while (!arrived);
			IsDoing = false;
		}
	}
}
