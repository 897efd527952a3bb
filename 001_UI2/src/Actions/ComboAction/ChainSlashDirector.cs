using System.Collections.Generic;
using Common.StaticData.Action;
using Controllers;
using UnityEngine;

namespace Actions.ComboAction
{
	/// <summary>
	/// The dash of a chain slash: one leg per hit with a target, each ending on its hit frame at
	/// the target, moved by the offset along the dash direction. The first leg leaves the owner's
	/// position startTime seconds before its hit; each later one leaves where the last ended.
	/// </summary>
	public static class ChainSlashDirector
	{
		public static List<DirectingMoveState> CreateMoveStates(Actor owner, float startTime, OffsetInfo offset, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
		{
			var states = new List<DirectingMoveState>();
			Vector3 position = owner.transform.position;
			int startFrame = -1;

			for (int i = 0; i < damageInfos.Count; i++)
			{
				var damageInfo = damageInfos[i];
				if (damageInfo.Target == null)
					continue;

				if (startFrame < 0)
					startFrame = damageInfo.Frame - Mathf.RoundToInt(startTime / Time.fixedDeltaTime);

				Vector3 dir = damageInfo.Target.transform.position - position;
				dir.y = 0;

				var state = new DirectingMoveState
				{
					StartFrame = startFrame,
					EndFrame = Mathf.Max(startFrame, damageInfo.Frame),
					StartPosition = position,
					EndPosition = damageInfo.Target.transform.position + Actor.GetOffset(offset, dir.normalized),
				};
				states.Add(state);

				position = state.EndPosition;
				startFrame = state.EndFrame;
			}

			return states;
		}
	}
}
