/*
 * Animates mana gain for monsters still alive on a team's turn. Each qualifying monster fires a
 * pooled curved missile at its team's summoner, and ProcessAliveGainMp waits for every missile to
 * arrive before sending OnMonsterAliveGainMp. A counter links the two halves: it rises per launch
 * and falls in OnArrived. Update advances the missiles with the scaled frame time.
 */
using Actions.Effect;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Effect;
using Events;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utility;

namespace Controllers
{
    public class MonsterAliveGainMpController
    {
        ActorContainer _actorContainer;

        /// <summary>
        /// Created once and shared by all instances as the parent of missile objects.
        /// </summary>
        static GameObject _parent;

        /// <summary>
        /// Missile pool; it grows to the number of qualifying monsters and never shrinks.
        /// </summary>
        List<MoveTargetWithCurvedMissileInfo> _missiles;
        int _activeMissileCount;

        public MonsterAliveGainMpController(ActorContainer container)
        {
            _actorContainer = container;

            if (_parent == null)
                _parent = new GameObject("MonsterDeadProjectileParent");

            _missiles = new List<MoveTargetWithCurvedMissileInfo>();
            CreateMissile();
        }

        public void Update()
        {
            for(int i = 0; i < _missiles.Count; ++i)
            {
                _missiles[i].Update(Time.deltaTime);
            }
        }

        public IEnumerator ProcessAliveGainMp(TeamType currentTurnTeam, int deltaMp)
        {
            // No gain means no missiles and no event.
            if (deltaMp <= 0)
                yield break;

            var gainMpMonsters = new List<Actor>(
                this._actorContainer.GetMonsters(currentTurnTeam)
                .Where(actor => !actor.IsDead && actor.Info.ActorInfo.AliveGainMp > 0));

            // Tops the pool up: 3 monsters with 1 missile creates 2 more, while a larger pool is
            // left as is.
            var missingMissileCount = gainMpMonsters.Count - _missiles.Count;
            if(missingMissileCount > 0)
            {
                for(int i = 0; i < missingMissileCount; ++i)
                {
                    CreateMissile();
                }
            }

            // The effect depends on whether the turn team is the local player's team.
            var attackEffect = currentTurnTeam == SingletonMonoBehaviour<MyInfo>.Instance.Team ? 
                StaticInfoManager.Instance.DirectingInfo.MonsterAliveGainMp.MyTeamEffect : 
                StaticInfoManager.Instance.DirectingInfo.MonsterAliveGainMp.EnemyTeamEffect;
            for (int i = 0; i < gainMpMonsters.Count; ++i)
            {
                _activeMissileCount++;
                _missiles[i].AttachEffectFirst(gainMpMonsters[i].gameObject, false, attackEffect?.GetValue());
                // Missile i carries monster i's effect to the team's summoner with zero damage.
                _missiles[i].Go(
                    gainMpMonsters[i].gameObject, 
                    this._actorContainer.GetSummoner(currentTurnTeam).gameObject, 
                    0, 
                    false,
                    0,
                    currentTurnTeam
                    );
            }

            while(_activeMissileCount > 0)
            {
                // _missile이 도착시 - 1 하니 무한루프 안생김
                yield return new WaitForSeconds(0.1f);
            }

            // The loop exits with the counter at zero or below, and resetting it makes the next
            // run start from zero. With no qualifying monsters, the event is sent at once. The
            // event carries the total deltaMp, not a per-monster amount.
            this._activeMissileCount = 0;
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(
                EventAttributeType.OnMonsterAliveGainMp,
                new OnMonsterAliveGainMpParam(currentTurnTeam, deltaMp)
                );
            yield break;
        }

        private void OnArrived(GameObject target, float damage)
        {
            // Each arrival releases one launch and plays the hit effect on the target.
            this._activeMissileCount--;

            SingletonMonoBehaviour<EffectManager>.Instance.Attach(
                target,
                StaticInfoManager.Instance.DirectingInfo.MonsterAliveGainMp.HitEffect?.GetValue());
        }

        private void CreateMissile()
        {
            var projectile = new MoveTargetWithCurvedMissileInfo(
                StaticInfoManager.Instance.DirectingInfo.MonsterAliveGainMp.Projectile,
                _parent);
            projectile.OnArrived += OnArrived;
            _missiles.Add(projectile);
        }
    }
}
