/*
 * Buffs each actor whose extend entry has come due and ends the action once the owner is no longer
 * moving. Activate rewinds the cursor, and each UpdateAction call works through every entry due so
 * far.
 */
using Common.Types;
using UnityEngine;

namespace Actions.SlingAction
{
    class TouchAddBuff : BaseSlingAction
    {
        private Common.StaticData.SlingAction.TouchAddBuff _info;
        /// <summary>
        /// Cursor into extendInfos, reset to zero on each Activate.
        /// </summary>
        private int _currentExtendIndex;

        public TouchAddBuff(Common.StaticData.SlingAction.SlingActionInfo info)
        {
            _info = (Common.StaticData.SlingAction.TouchAddBuff)info;
        }

        public override void Init(Actor owner, System.Collections.Generic.List<Controllers.ActionDamageInfo> damageInfos, System.Collections.Generic.List<Controllers.ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);
        }

        public override void Activate(ActorBase activator)
        {
            base.Activate(activator);

            _currentExtendIndex = 0;
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            var delta = Time.fixedDeltaTime;

            // Due entries are handled in order until the first future frame: at frame 4, entries
            // at 1, 4 and 6 apply two buffs and leave the third for later.
            while (extendInfos.Count > _currentExtendIndex)
            {
                var extendInfo = extendInfos[_currentExtendIndex];
                if (extendInfo.Frame <= frameCount)
                {
                    var target = extendInfo.Target as Actor;
                    // Non-Actor targets receive no buff and no body effect, but their entry is
                    // still consumed.
                    if (target != null)
                    {
                        target.AddBuff(_info.BuffId, owner.Level);
                        ShowBodyEffect();
                    }
                    _currentExtendIndex++;
                }
                else
                {
                    break;
                }
            }

            // The finish depends only on the owner's movement; once IsDoing is false, later
            // entries are never reached.
            if (owner.IsMoving() == false)
            {
                IsDoing = false;
            }
        }
    }
}
