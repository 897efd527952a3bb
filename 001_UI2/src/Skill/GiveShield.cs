/*
 * Sends up to three projectiles from the team's summoner to the result targets and gives each
 * target a shield when its projectile arrives. SetInfo builds the projectiles once, and only when
 * the static data has a move object. ActiveSkill records the owner and summoner and resets both
 * counters. DoAttackSkillAction launches one projectile per result, and the arrival callback
 * clears IsDoing once arrivals reach the number launched.
 */
using Actions.Effect;
using Common.StaticData;
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    class GiveShield : SkillImpl
    {
        private Common.StaticData.Skill.GiveShield _skillInfo;
        private List<Projectile.TargetProjectile> _projectiles;
        private Actor _owner;
        private Actor _summoner;

        private int _projectileActiveCount;
        private int _projectileArrivedCount;        

        public GiveShield()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.GiveShield)this._intergrateInfo;
            _projectiles = new List<Projectile.TargetProjectile>();

            // Without a move object no projectiles are made, so DoAttackSkillAction launches
            // nothing.
            if (_skillInfo.ActiveMoveObject?.GetType() != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    // Each projectile is a child of this skill's transform, and its component is
                    // chosen from the move object's type.
                    var projectile = Helper.AddComponentByType(new GameObject($"Projectile_{i}") { transform = { parent = transform } }, _skillInfo.ActiveMoveObject.GetType());
                    projectile.OnArrived += OnProjectileArrived;
                    projectile.Init(_skillInfo.ActiveMoveObject);
                    _projectiles.Add(projectile);
                }
            }          
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            _owner = owner;
            _summoner = _owner.GetActorContainer().GetSummoner(_owner.Team);
            _projectileArrivedCount = 0;
            _projectileActiveCount = 0;
        }        

        public override void Arrived()
        {
            base.Arrived();
        }                

        public override void DoAttackSkillAction()
        {
            base.DoAttackSkillAction();

            // Pairs result i with projectile i, so results beyond the third are ignored.
            // Param.Value is parsed as the shield amount and carried as the projectile's damage.
            for (int i = 0; i < _resultInfos.Count && i < _projectiles.Count; i++)
            {
                _projectiles[i].Active(_summoner, _resultInfos[i].HitActor, float.Parse(_resultInfos[i].Param.Value), Vector3.up);
                _projectileActiveCount++;
            }
        }

        public void OnProjectileArrived(ActorBase target,Vector3 position, float damage)
        {
            // Null targets and targets that are not Actors return before the arrival counter
            // increases, so they are not counted.
            if (target == null)
                return;

            Actor actor = target as Actor;
            if (actor == null)
                return;

            // The float payload is truncated, e.g. 12.7 gives a shield of 12.
            actor.SetShieldAmount((int)damage);
            _projectileArrivedCount++;
            // For example, two results launch two projectiles, and the second arrival ends the
            // skill.
            if(_projectileArrivedCount >= _projectileActiveCount)
            {
                this.IsDoing = false;
                return;
            }
        }
    }
}
