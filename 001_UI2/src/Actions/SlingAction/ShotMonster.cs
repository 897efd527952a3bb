/*
 * Applies a buff to each actor named in the extend entries once its frame has come, and ends the
 * action when the owner stops moving. Activate resets the cursor, and UpdateAction works through
 * every due entry in a single call.
 */
using Common.Types;
using UnityEngine;

namespace Actions.SlingAction
{
    public class ShotMonster : BaseSlingAction
    {
        private Common.StaticData.SlingAction.ShotMonster _info;
        /// <summary>
        /// Private cursor into extendInfos, reset on each Activate.
        /// </summary>
        private int _currentExtendIndex;

        public ShotMonster(Common.StaticData.SlingAction.SlingActionInfo info)
        {
            _info = (Common.StaticData.SlingAction.ShotMonster)info;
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

            // Every entry already due is applied in one call, and the loop stops at the first
            // future frame: with frames 2, 2 and 5, frame 3 applies two buffs.
            while (extendInfos.Count > _currentExtendIndex)
            {
                var extendInfo = extendInfos[_currentExtendIndex];
                if (extendInfo.Frame <= frameCount)
                {
                    var target = extendInfo.Target as Actor;
                    // Targets that are not Actor are skipped, but they still consume their entry.
                    if (target != null)
                    {
                        // The buff level follows the owner's level.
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

            // The end depends on the owner's movement, not on the list, so entries that fall due
            // after the owner stops are not applied.
            if (owner.IsMoving() == false)
            {
                IsDoing = false;
            }
        }
    }
}
