using System.Collections.Generic;
using Controllers;

namespace Actions.SlingAction
{
	/// <summary>
	/// Base for a sling move, played on the target the slung owner touched: owns the activate and
	/// body effects, the hit camera shake choice and the frame-ordered extend info replay.
	/// Subclasses drive the move from UpdateAction each frame and end it by clearing IsDoing.
	/// </summary>
	public abstract class BaseSlingAction : ISlingAction
	{
		public bool IsDoing
		{
			get => _isDoing;
			protected set
			{
				_isDoing = value;

				if (!_isDoing)
				{
					owner.StopSlingActionAnimation(true);
				}
			}
		}

		public bool IsStrongAction => owner.IsStrongSlingAction;

		private bool _isDoing;

		protected Actor                     owner;
		protected List<ActionDamageInfo>    damageInfos;
		protected List<ActionExtendInfo>    extendInfos;
		protected int                       currentExtendIndex;

		private Common.StaticData.SlingAction.SlingActionInfo _info;

		public virtual void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			this.owner       = owner;
			this.damageInfos = damageInfos;
			this.extendInfos = extendInfos;

			_info            = owner.Info.SlingActionInfo;
		}

		public virtual void Activate(ActorBase target)
		{
			_isDoing           = true;
			currentExtendIndex = 0;

			global::Effect.EffectManager.Instance.Attach(owner.gameObject,
			                                     owner.IsStrongSlingAction
				                                     ? _info.ClientInfo.StrongActivateEffectPath?.GetValue()
				                                     : _info.ClientInfo.ActivateEffectPath?.GetValue());

			Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnSlingActionActivate,
			                                        new Events.OnSlingActionActivateParam { Serial = owner.Serial });
		}

		public virtual void Arrived()
		{
		}

		public virtual void UpdateAction(int frameCount)
		{
		}

		public virtual void TurnStart(bool isActiveTeam, bool isActiveTurn)
		{
		}

		/// <summary>
		/// Moves each extend target to its stored position once its frame is reached, in list
		/// order; the list must be sorted by frame.
		/// </summary>
		protected virtual void ApplyExtendInfo(int frameCount)
		{
			while (extendInfos != null && extendInfos.Count > currentExtendIndex && extendInfos[currentExtendIndex].Frame <= frameCount)
			{
				ActionExtendInfo info = extendInfos[currentExtendIndex];
				if (info.Target != null)
					info.Target.transform.position = info.Position;

				currentExtendIndex++;
			}
		}

		protected virtual void ShowBodyEffect()
		{
			global::Effect.EffectManager.Instance.Attach(owner.gameObject,
			                                     owner.IsStrongSlingAction
				                                     ? _info.ClientInfo.StrongBodyEffectPath?.GetValue()
				                                     : _info.ClientInfo.BodyEffectPath?.GetValue());
		}

		/// <summary>
		/// With no target (nothing hit) the no-hit shake plays; the stun shakes are for a hit on
		/// the opposing summoner while it is fainted.
		/// </summary>
		protected Shake.ShakeHolder DoHitCameraShake(ActorBase target = null)
		{
			if (target == null)
			{
				return Cameras.CameraShaker.Instance.StartShake(_info.ClientInfo.HitCameraShake.NoHit);
			}

			Actor opponent      = owner.GetActorContainer().GetSummoner(owner.OtherTeam);
			bool isStunSummoner = opponent != null && target == opponent && opponent.SummonerFaintTurn > 0;
			if (IsStrongAction)
			{
				return Cameras.CameraShaker.Instance.StartShake(isStunSummoner
					? _info.ClientInfo.HitCameraShake.StunSummonerStrong
					: _info.ClientInfo.HitCameraShake.Strong);
			}

			return Cameras.CameraShaker.Instance.StartShake(isStunSummoner
				? _info.ClientInfo.HitCameraShake.StunSummonor
				: _info.ClientInfo.HitCameraShake.Normal);
		}
	}
}
