/*
 * Internal sling-action contract: Activate takes a target, and a separate Arrived call sits
 * alongside per-frame UpdateAction and turn-start notices.
 */
using System.Collections.Generic;
using Controllers;

namespace Actions.SlingAction
{
	internal interface ISlingAction
	{
		void Init (Actor owner, List<ActionDamageInfo> damageInfo, List<ActionExtendInfo> extendInfo);

		void Activate(ActorBase target);
		void Arrived();
		void UpdateAction(int frameCount);

        void TurnStart(bool isActiveTeam, bool isActiveTurn);
        bool IsDoing { get; }
	}
}
