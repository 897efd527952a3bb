/*
 * On activation, passes the skill's Hp monster value to ChangeMaxHp and RecoverHp, then finishes
 * at once. The skill ends only at a turn end where the owner is dead.
 */
using Actions;
using Common.StaticData.Skill;
using Common.Types;
using UnityEngine;

namespace Skill
{
    public class TrollPotion : SkillImpl
    {
        Common.StaticData.Skill.TrollPotion _staticInfo = null;

        private Projectile.TargetProjectile _applyMoveObject = null;

        private int _buffEffectSerial = 0;

        public override void SetInfo(int id, int level,int serial)
        {
            base.SetInfo(id, level, serial);
            this._staticInfo = (Common.StaticData.Skill.TrollPotion)this._intergrateInfo;
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);

            float? hp = GetTable(SkillParamType.Hp)?.MonsterValue;
            // Both calls get the value truncated toward zero, so 12.7 becomes 12.
            this.Owner.ChangeMaxHp((int)hp.Value);
            this.Owner.RecoverHp((int)(hp.Value));


            this.IsDoing = false;
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            if (this.Owner.IsDead) SkillEnd();
        }

        public void OnMoverArrive(Actor target, Vector3 position, float damage)
        {

        }
    }
}
