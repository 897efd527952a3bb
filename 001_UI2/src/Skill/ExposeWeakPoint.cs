/*
 * Shows weak-point markers behind enemy monsters while the skill is being aimed, and adds effects,
 * camera shake and hit freeze when a hit lands as a back attack. SetInfo must run first, because
 * it casts the static data and creates both collections. ReadyToActive builds an anchor behind
 * each non-summoner enemy and attaches a marker effect to each living one. CancelToActive and
 * TurnEnd detach those markers. Anchors stay in the dictionary and are reused across turns, while
 * the list of marker serials is emptied each time the markers are removed.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Types;
using Common.StaticData.Skill;

namespace Skill
{
    public class ExposeWeakpoint : SkillImpl
    {
        //-PRIVATE_VARIABLES//
        private Common.StaticData.Skill.ExposeWeakPoint _staticInfo;        

        /// <summary>
        /// Serial of the attacker effect added by a back-attack hit; TurnEnd uses it to detach that
        /// effect.
        /// </summary>
        private int _hitBackAttackEffectSerial = 0;
        private int _defenderEffectSerial = 0;
        private int _effectSerial = 0;        
        private List<int> _backAttackSerials;
        /// <summary>
        /// One anchor per enemy monster, kept for the life of the skill so later activations reuse
        /// it instead of creating another.
        /// </summary>
        private Dictionary<Actor, GameObject> _backAttackParents;

        public ExposeWeakpoint() { }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _staticInfo = (Common.StaticData.Skill.ExposeWeakPoint)this._intergrateInfo;

            _backAttackSerials = new List<int>();
            _backAttackParents = new Dictionary<Actor, GameObject>();
        }

        public static GameObject CreateBackAttackParent(Actor target)
        {
            return new GameObject("backAttack").With(x =>
            {
                x.transform.localScale = Vector3.one;
                x.transform.parent = target.CurrentModel.transform;
                // Places the anchor one unit up and behind the model along its local z. Dividing
                // by the model's z scale cancels the parent scale, so the world offset equals
                // DefenseSize; for example, DefenseSize 2 with a z scale of 2 gives a local z of
                // -1, which is 2 world units behind.
                x.transform.localPosition = new Vector3(0, 1, -target.DefenseSize / target.CurrentModel.transform.localScale.z);
                    x.transform.localRotation = Quaternion.identity;
            });
        } 
        
        public override void ReadyToActive(Actor target)
        {
            base.ReadyToActive(target);
                
            // Anchors are built for every enemy on the first call; enemies that join the team later
            // get theirs when their marker is attached below.
            if (_backAttackParents.Count == 0)
            {
                var monsters = target.GetActorContainer().GetMonsters(Types.Helper.GetEnemyTeam(target.Team));
                for (int i = 0; i < monsters.Count; i++)
                {
                    var actor = monsters[i];
                    if (actor.IsSummoner)
                        continue;                     

                    var _parent = CreateBackAttackParent(actor);
                    _backAttackParents.Add(actor, _parent);
                }
            }
                
            // Markers are attached only when none are shown, so repeated ReadyToActive calls
            // without a cancel do not stack duplicates. Dead monsters and summoners get no marker.
            if (_backAttackSerials.Count == 0)
            {
                var monsters = target.GetActorContainer().GetMonsters(Types.Helper.GetEnemyTeam(target.Team));
                for (int i = 0; i < monsters.Count; i++)
                {
                    var actor = monsters[i];
                    if (actor.IsDead)
                        continue;
                    if (actor.IsSummoner)
                        continue;

                    if (!_backAttackParents.ContainsKey(actor))
                        _backAttackParents.Add(actor, CreateBackAttackParent(actor));

                    // Each serial is kept so that CancelToActive and TurnEnd can detach the marker
                    // later.
                    _backAttackSerials.Add(Effect.EffectManager.Instance.Attach(_backAttackParents[actor], _staticInfo.WeakpointEffectPath?.GetValue()));                        
                }
            }
        }             

        public override void CancelToActive()
        {
            base.CancelToActive();

            for (int i = 0; i < _backAttackSerials.Count; i++)
            {
                Effect.EffectManager.Instance.Detach(_backAttackSerials[i]);                
            }
            // Emptying the list lets the next ReadyToActive attach fresh markers.
            _backAttackSerials.Clear();
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);
            // Reset on each activation so that TurnEnd does not detach a serial left over from an
            // earlier use.
            _hitBackAttackEffectSerial = 0;
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            base.Hit(defender, isBackAttack);

            // Plain hits get only the base handling; the effects, shake and freeze below apply to
            // back attacks alone.
            if (!isBackAttack)
                return;

            _hitBackAttackEffectSerial = Effect.EffectManager.Instance.Attach(Owner.gameObject, _staticInfo.AttackerBodyEffectPath?.GetValue());
            _defenderEffectSerial = Effect.EffectManager.Instance.Attach(defender.gameObject, _staticInfo.HitEffectPath?.GetValue());

            DoHitCameraShake();

            // FreezeInfo is optional. FreezingType picks who is frozen: the attacker, the
            // defender, or both. In every case the owner is passed as the source, and any other
            // type freezes no one.
            if (_staticInfo.FreezeInfo != null)
            {
                switch(_staticInfo.FreezeInfo.FreezingType)
                {
                    case Common.StaticData.HitFreezeInfo.FreezeType.Attacker:
                        Owner.Freeze(_staticInfo.FreezeInfo, Owner);
                        break;
                    case Common.StaticData.HitFreezeInfo.FreezeType.Defense:
                        defender.Freeze(_staticInfo.FreezeInfo, Owner);
                        break;
                    case Common.StaticData.HitFreezeInfo.FreezeType.All:
                        Owner.Freeze(_staticInfo.FreezeInfo, Owner);
                        defender.Freeze(_staticInfo.FreezeInfo, Owner);
                        break;
                }
            }
        }

        
        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            Effect.EffectManager.Instance.Detach(_hitBackAttackEffectSerial);

            Effect.EffectManager.Instance.Detach(_effectSerial);
            
            for (int i = 0; i < _backAttackSerials.Count; i++)
                Effect.EffectManager.Instance.Detach(_backAttackSerials[i]);                
            _backAttackSerials.Clear();

            // SkillEnd runs at every turn end, so the skill lasts a single turn.
            SkillEnd();
        }
    }
}
