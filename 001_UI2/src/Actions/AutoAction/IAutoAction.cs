/*
 * Contract for an action an actor runs on its own: Init with owner and damage data, Activate to
 * start it, UpdateAction per frame, and IsDoing for status.
 */
using System.Collections.Generic;
using Controllers;

namespace Actions.AutoAction
{
    public interface IAutoAction
    {
        void Init(Actor owner, List<ActionDamageInfo> damageInfos);
        void TurnStart(bool isActiveTeam, bool isActiveTurn);
        void Activate();
        void UpdateAction(int frameCount);
        bool IsDoing { get; }
    }
}
