/*
 * Base class for one actor's automatic attack. Init stores the owner, its damage list and the
 * owner's AutoActionInfo, and it must run before anything else because every effect and shake path
 * is read from that info. TurnStart attaches a ready effect, and Activate swaps it for the
 * activate effect and broadcasts OnAutoActionActivate. Subclasses drive the attack through
 * UpdateAction and end it by setting IsDoing to false. The shake helpers pick one of the
 * HitCameraShake presets from the action's strength and from whether a stunned enemy summoner was
 * hit.
 */
using System.Collections.Generic;
using Controllers;
using Cameras;
using Common.StaticData;
using Common.StaticData.AutoAction;
using Effect;
using Events;
using Shake;
using UnityEngine;
using Utility;
using Types = Common.Types;

namespace Actions.AutoAction
{
	/// <summary>
	/// 자동 공격 베이스 클래스
	/// 
	/// </summary>
	public abstract class BaseAutoAction : IAutoAction
	{
		private bool _isDoing = false;
		/// <summary>
		/// Setting this to false through the setter also stops the owner's auto-action animation.
		/// Activate writes the field directly, so starting the action never touches the animation.
		/// </summary>
		public virtual bool IsDoing
		{
			get { return _isDoing; }
			protected set
			{
				_isDoing = value;
				if (!_isDoing)
				{
					owner.StopAutoActionAnimation(true);
				}
			}
		}

		public bool IsStrongAction
		{
			get { return owner.IsStrongAutoAction; }
		}

		protected Actor owner;
		protected List<ActionDamageInfo> damageInfos;

		protected int doActionFrame;
		private AutoActionInfo _info;

		/// <summary>
		/// Holds the serial returned by EffectManager.Attach for the ready effect, with 0 meaning
		/// none is held. Activate detaches it and clears it back to 0.
		/// </summary>
		private int _readyEffectSerial = 0;

		protected BaseAutoAction()
		{
		}


		public virtual void Init(Actor owner, List<ActionDamageInfo> damageInfos)
		{
			this.owner = owner;
			this.damageInfos = damageInfos;
			_info = owner.Info.AutoActionInfo;
			_readyEffectSerial = 0;
		}

		public virtual void Activate()
		{
			_isDoing = true;
			// Chooses the strong or the normal activate effect by owner.IsStrongComboAction. A
			// missing path is passed on as null through the ?. operator.
			EffectManager.Instance.Attach(owner.gameObject, owner.IsStrongComboAction ? _info.ClientInfo.StrongActivateEffectPath?.GetValue() : _info.ClientInfo.ActivateEffectPath?.GetValue());
			// Removes the ready effect attached in TurnStart, so it does not stay on once the
			// action fires.
			EffectManager.Instance.Detach(_readyEffectSerial);
			_readyEffectSerial = 0;

			EventSystem.Instance.SendMessage(
				EventAttributeType.OnAutoActionActivate,
				new OnAutoActionActivateParam(owner.Serial, _info.ClientInfo.ActionMessage));
		}

		public virtual void UpdateAction(int frameCount)
		{
		}

		public virtual void TurnStart(bool isActiveTeam, bool isActiveTurn)
		{
			// The ready effect is shown only while the owner's team is active, it is not the
			// owner's own turn, and the owner is alive. For example, isActiveTeam true and
			// isActiveTurn false attach it, while isActiveTurn true skips it.
			if (isActiveTeam && !isActiveTurn && !owner.IsDead)
			{
				_readyEffectSerial =
					EffectManager.Instance.Attach(owner.gameObject, _info.ClientInfo.ReadyEffectPath?.GetValue());
			}
		}

		/// <summary>
		/// 자동화 공격 관련 몬스터 애니메이션을 시작합니다
		/// </summary>
		protected void PlayActionAnimation()
		{
			owner.PlayAutoActionAnimation();
		}

		/// <summary>
		/// 자동 공격 몸통 VFX 추가
		/// </summary>
		protected virtual void ShowBodyEffect()
		{
			EffectManager.Instance.Attach(owner.gameObject, owner.IsStrongComboAction ? _info.ClientInfo.StrongBodyEffectPath?.GetValue() : _info.ClientInfo.BodyEffectPath?.GetValue());
		}

		/// <summary>
		///  대상에 따라 카메라 흔들기 처리
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		protected ShakeHolder DoHitCameraShake(ActorBase target)
		{
			// A null target means nothing was hit, so the NoHit preset is used.
			if (target == null)
			{
				return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.NoHit);
			}
			
			Actor enemySummoner = owner.GetActorContainer().GetSummoner(owner.OtherTeam);
			// This is true only when the target is the enemy summoner and that summoner's
			// SummonerFaintTurn is above 0.
			bool summoner = enemySummoner != null && target == enemySummoner && enemySummoner.SummonerFaintTurn > 0;

			// Strength is checked first. Strong gives StunSummonerStrong or Strong, and normal
			// gives StunSummonor or Normal, depending on the summoner flag.
			if (IsStrongAction)
			{
				if (summoner)
				{
					return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonerStrong);
				}

				return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Strong);
			}

			if (summoner)
			{
				return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonor);
			}
			
			return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Normal);
		}

		/// <summary>
		/// (새 계수 방식) 대상 액터들 정보에 따라 카메라 흔들기 처리 
		/// 기절 처리는 적 정령 한정으로 카메라 흔들기 처리 추가
		/// </summary>
		/// <param name="damageInfos"></param>
		/// <returns></returns>
		protected ShakeHolder DoHitCameraShakeFrom(List<ActionDamageInfo> damageInfos)
		{
			// This gives the same four-way choice as DoHitCameraShake, but it searches every
			// damage entry for the enemy summoner. An empty list gives NoHit.
			if (damageInfos.Count == 0)
			{
				return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.NoHit);
			}
			
			Actor enemySummoner = owner.GetActorContainer().GetSummoner(owner.OtherTeam);
			// Find returns the default entry, whose Target is null, when the enemy summoner is not
			// among the targets.
			Actor targetSummoner = damageInfos.Find(i => i.Target == enemySummoner).Target as Actor;
			bool summoner = targetSummoner != null && targetSummoner.SummonerFaintTurn > 0;

			if (IsStrongAction)
			{
				if (summoner)
				{
					return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonerStrong);
				}
				
				return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Strong);
			}
			
			if (summoner)
			{
				return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.StunSummonor);
			}
			
			return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.Normal);
		}
		
		/// <summary>
		/// 지정된 노히트 카메라 흠들기가 있는 경우 처리
		/// </summary>
		/// <returns></returns>
		protected ShakeHolder DoNoHitShakeIfAvailable()
		{
			// Returns null and starts no shake whenever any damage entry exists.
			if (damageInfos.Count != 0)
			{
				return null;
			}
			
			return CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.NoHit);
		}
	}
}
