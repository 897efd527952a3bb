/*
 * A self-buff skill. Activation marks the skill as doing and adds the configured buff to the
 * owner; Arrived stops it and ends the skill. OnProjectileArrived swaps the owner's buff effect,
 * first detaching the one it attached last and then attaching a new one.
 */
using UnityEngine;

using Common.StaticData.Skill;
using Common;

using Controllers;
using Effect;
using Actions;
using Actions.Effect;
using Events;
using Utility;

namespace Skill
{
    public class OgrePotion : SkillImpl
    {
        private Common.StaticData.Skill.OgrePotion _staticInfo;
        private Projectile.TargetProjectile _applyMoveObject;
        /// <summary>
        /// Serial of the buff effect attached by OnProjectileArrived; 0 means none has been
        /// attached yet, so there is nothing to detach.
        /// </summary>
        private int _buffEffectSerial;

        public OgrePotion() : base()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _staticInfo = (Common.StaticData.Skill.OgrePotion)_intergrateInfo;
        }

        public override void ActiveSkill(Actor owner)
        {
            IsDoing = true;
            base.ActiveSkill(owner);

            Owner.AddBuff(_staticInfo.BuffId, _level, 1);
        }

        public override void Arrived()
        {
            base.Arrived();
            IsDoing = false;

            SkillEnd();
        }

        public void OnProjectileArrived(Actor target, Vector3 position, float damage)
        {
            if (_buffEffectSerial != 0)
            {
                SingletonMonoBehaviour<EffectManager>.Instance.Detach(_buffEffectSerial);
            }

            _buffEffectSerial = SingletonMonoBehaviour<EffectManager>.Instance.Attach(Owner.gameObject, _staticInfo.BuffEffectPath?.GetValue());
        }
    }
}
