/*
 * Internal combo-action contract. Unlike the auto action, its Init also takes extend info and its
 * Activate receives the activating actor.
 */
using System.Collections.Generic;
using Controllers;

namespace Actions.ComboAction
{
    internal interface IComboAction
    {
        void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos);
        void Activate(Actor activator);
        void UpdateAction(int frameCount);
        void TurnStart(bool isActiveTeam, bool isActiveTurn);
        bool IsDoing { get; }
    }
}
