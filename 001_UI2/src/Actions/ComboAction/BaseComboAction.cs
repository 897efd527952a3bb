/*
 * Shared base for combo actions: Init stores the owner and the precomputed damage and extend
 * lists, Activate starts the action and swaps the ready effect for the activate effect, and each
 * subclass drives its own action frame by frame through UpdateAction. Frame values in both lists
 * are compared directly against the frameCount passed to UpdateAction. Subclasses use the helpers
 * here to apply extend entries in frame order, to pick a camera shake from the hit strength and
 * from whether the target is the stunned enemy summoner, and to find the last frame any entry
 * uses. Clearing IsDoing also stops the owner's combo animation.
 */
using System.Collections.Generic;
using Common.StaticData.Action;
using Controllers;
using UnityEngine;

namespace Actions.ComboAction
{
	public abstract class BaseComboAction : IComboAction
	{
		public bool IsDoing
		{
			get => _isDoing;
			// Setting false stops the owner's combo animation; setting true has no side effect.
			protected set
			{
				_isDoing = value;

				if (!_isDoing)
				{
					owner.StopComboActionAnimation(true);
				}
			}
		}

		/// <summary>
		/// Read from the owner at each access, so the strong or normal choice follows the owner's
		/// current state rather than the state at Activate.
		/// </summary>
		public bool IsStrongAction => owner.IsStrongComboAction;

		private bool _isDoing;

		protected Actor                     owner;
		protected Actor                     activator;
		protected List<ActionDamageInfo>    damageInfos;
		protected List<ActionExtendInfo>    extendInfos;
		/// <summary>
		/// Index of the next extend entry ApplyExtendInfo has not applied yet; Activate resets it
		/// to 0.
		/// </summary>
		protected int                       currentExtendIndex;
		
		private Common.StaticData.ComboAction.ComboActionInfo _info;           // Actor에서 가져온 기본 정보.

		/// <summary>
		/// Serial of the ready effect attached in TurnStart; 0 means none is recorded.
		/// </summary>
		private int _readyEffectSerial;

		public virtual void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			this.owner       = owner;
			this.damageInfos = damageInfos;
			this.extendInfos = extendInfos;

			// Info comes from the owner here, so Init must run before Activate, TurnStart or any
			// shake helper.
			_info            = owner.Info.ComboActionInfo;
			_readyEffectSerial = 0;
		}

		public virtual void Activate(Actor activator)
		{
			this.activator     = activator;
			// Writes the field directly and skips the setter, which only acts when the value is
			// false.
			_isDoing          = true;
			currentExtendIndex = 0;

			global::Effect.EffectManager.Instance.Attach(owner.gameObject,
			                                     owner.IsStrongComboAction 
				                                     ? _info.ClientInfo.StrongActivateEffectPath?.GetValue() 
				                                     : _info.ClientInfo.ActivateEffectPath?.GetValue());
			global::Effect.EffectManager.Instance.Detach(_readyEffectSerial);
			// Clearing the serial means a later Activate without a new TurnStart does not detach
			// the same serial again.
			_readyEffectSerial = 0;

			// Send message.
			Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnComboActionActivate,
			                                        new Events.OnComboActionActivateParam(owner.Serial, _info.ClientInfo.ActionMessage));
		}

		public virtual void UpdateAction(int frameCount)
		{
		}

		protected virtual void ApplyExtendInfo(int frameCount)
		{
			// Applies every extend entry whose Frame is at or before frameCount by moving its
			// Target to its Position. Entries must be sorted by frame because the loop stops at
			// the first later one. Example: frames 3, 5 and 9 at frameCount 6 apply the first two
			// and leave currentExtendIndex at 2.
			if (extendInfos != null && extendInfos.Count > currentExtendIndex)
			{
				while (extendInfos[currentExtendIndex].Frame <= frameCount)
				{
					ActionExtendInfo info = extendInfos[currentExtendIndex];
					if (info.Target != null)
						info.Target.transform.position = info.Position;

					currentExtendIndex++;
					// This break is needed because the while condition indexes the list and would
					// throw past its end.
					if (extendInfos.Count <= currentExtendIndex)
						break;
				}
			}
		}

		public virtual void TurnStart(bool isActiveTeam, bool isActiveTurn)
		{
			// The ready effect is attached only when isActiveTeam is true, isActiveTurn is false
			// and the owner is alive.
			if (isActiveTeam && !isActiveTurn && !owner.IsDead)
				_readyEffectSerial = global::Effect.EffectManager.Instance.Attach(owner.gameObject, _info.ClientInfo.ReadyEffectPath?.GetValue());
		}

		protected virtual void ShowBodyEffect()
		{
			global::Effect.EffectManager.Instance.Attach(owner.gameObject,
			                                     owner.IsStrongComboAction
				                                     ? _info.ClientInfo.StrongBodyEffectPath?.GetValue()
				                                     : _info.ClientInfo.BodyEffectPath?.GetValue());
		}

		/// <summary>
		/// 여러명의 대상을 때릴 수 있는 스킬에 사용하자!
		/// </summary>
		protected Shake.ShakeHolder DoHitCameraShake(ActorBase target = null)
		{
			if (target == null)
			{
				return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.NoHit);
			}

			// The stun case needs all three: an enemy summoner exists, the target is that
			// summoner, and its SummonerFaintTurn is above zero. Together with IsStrongAction this
			// gives four shake choices.
			Actor opponent      = owner.GetActorContainer().GetSummoner(owner.OtherTeam);
			bool isStunSummoner = opponent != null && target == opponent && opponent.SummonerFaintTurn > 0;
			if (IsStrongAction)
			{
				if (isStunSummoner)
				{
					return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonerStrong);
				}

				return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Strong);
			}

			if (isStunSummoner)
			{
				return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonor);
			}

			return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Normal);
		}

		/// <summary>
		/// 오직 한 명의 대상을 때릴 수 있는 스킬에 사용하자!
		/// </summary>
		protected Shake.ShakeHolder DoHitCameraShakeFrom(List<ActionDamageInfo> damageInfos)
		{
			if (damageInfos.Count == 0)
			{
				return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.NoHit);
			}

			Actor enemySummoner = owner.GetActorContainer().GetSummoner(owner.OtherTeam);
			// Find returns the default entry, whose Target is null, when the summoner is not among
			// the targets, and the hit is then treated as a non-stun hit.
			Actor target        = damageInfos.Find(i => i.Target == enemySummoner).Target as Actor;

			bool isStunSummoner = target != null && target.SummonerFaintTurn > 0;

			if (IsStrongAction)
			{
				if (isStunSummoner)
				{
					return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonerStrong);
				}

				return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Strong);
			}

			if (isStunSummoner)
			{
				return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonor);
			}

			return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Normal);
		}

		protected Shake.ShakeHolder DoNoHitShakeIfAvailable()
		{
			// Returns null whenever any damage entry exists, so callers get a shake only for a
			// miss.
			if (damageInfos.Count != 0)
			{
				return null;
			}

			return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.NoHit);
		}

		protected int GetEndFrame()
		{
			// Largest Frame across both lists, or 0 if both are null or empty. Example: damage
			// frames 4 and 10 with an extend frame of 7 give 10.
			int endFrame = 0;

			if (damageInfos != null)
			{
				for (int i = 0; i < damageInfos.Count; i++)
					if (endFrame < damageInfos[i].Frame)
						endFrame = damageInfos[i].Frame;
			}

			if (extendInfos != null)
			{
				for (int i = 0; i < extendInfos.Count; i++)
					if (endFrame < extendInfos[i].Frame)
						endFrame = extendInfos[i].Frame;
			}

			return endFrame;
		}
		
		/// <summary>
		/// Frame at which subclasses start the visible action; set by InitDoActionFrame.
		/// </summary>
		protected int doActionFrame;

		public void InitDoActionFrame()
		{
			doActionFrame     = 0;
			// Takes the first extend entry marked DoActionIndex, uses its frame and removes it, so
			// the entry is not handled later as an ordinary extend step. This changes the list
			// passed to Init, so a second call finds nothing and leaves doActionFrame at 0, which
			// starts the action on the first update. extendInfos must not be null.
			int index = extendInfos.FindIndex(e => e.Index == Common.Constants.Action.DoActionIndex);
			if (index != -1)
			{
				doActionFrame = extendInfos[index].Frame;
				extendInfos.RemoveAt(index);
			}
		}
	}
}
