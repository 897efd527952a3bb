/*
 * Serializable presentation data for an action: a message, an actor shake id, camera shake ids by
 * hit outcome, normal and strong effect headers for the ready, body, activate and hit phases, and
 * animation start and loop flags. HitCameraShake is created per instance, so it is non-null before
 * data fills it.
 */
using System;

using Common.Types;
using Common.Logic;

using System.Xml.Serialization;

namespace Common.StaticData.Action
{
	[Serializable]
	public class ActionClientInfo
	{
		public class HitCameraShakeInfo
		{
			public string NoHit;
			public string Normal;
			public string Strong;

			public string StunSummonor;
			public string StunSummonerStrong;
		}

		public string ActionMessage;

		public string HitActorShakeId;
		public HitCameraShakeInfo HitCameraShake = new HitCameraShakeInfo();

		public VAHeader ReadyEffectPath;
		public VAHeader BodyEffectPath;
		public VAHeader StrongBodyEffectPath;
		public VAHeader ActivateEffectPath;
		public VAHeader StrongActivateEffectPath;
		public VAHeader HitEffectPath;
		public VAHeader StrongHitEffectPath;

		public float AnimationStartTime = 0f;

        public bool AnimationPlayingWhenHit = false;

		public bool IsLoopAnimation = false;
	}
}
