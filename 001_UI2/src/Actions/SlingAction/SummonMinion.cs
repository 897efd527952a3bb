/*
 * Summons minions at preset positions and frames, and removes them after a set number of the owner
 * team's turns. Activate clears earlier minions, pairs extend and damage entries by position into
 * summon records, and tracks the latest frame. UpdateAction spawns each record on its frame
 * through the actor container and ends at the latest frame. TurnStart counts the turns down and
 * clears the minions when the count reaches zero.
 */
using System.Collections.Generic;
using Common;
using Controllers;
using UnityEngine;

namespace Actions.SlingAction
{
    public class SummonMinion : BaseSlingAction
    {
        /// <summary>
        /// Summon record: Serial comes from the damage entry's Index, Hp from its Damage, and Id
        /// from the summon info selected by the extend entry's Index.
        /// </summary>
        class SummonElement
        {
            public int Serial;
            public int Id;
            public int Hp;
            public ActorBase Target;
            public Vector3 Position;
            public int FrameCount;
            public Minion MinionInst;
        }

        private Common.StaticData.SlingAction.SummonMinion _info;
        /// <summary>
        /// Turns left before the minions are removed; it is set to AliveTurn on Activate.
        /// </summary>
        private int _remainTurn;
        private int _endFrame;
        private List<SummonElement> _summonData;

        public SummonMinion(Common.StaticData.SlingAction.SummonMinion info)
        {
            _info = info;
        }

        public override void Init(Actor owner, System.Collections.Generic.List<ActionDamageInfo> damageInfos, System.Collections.Generic.List<ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

            _remainTurn = 0;
            _summonData = new List<SummonElement>();
        }

        public override void TurnStart(bool isActiveTeam, bool isActiveTurn)
        {
            base.TurnStart(isActiveTeam, isActiveTurn);

            if (isActiveTeam)
            {
                _remainTurn--;
            }

            // Checked on every turn start: with AliveTurn 2, two active-team turn starts bring it
            // to 0 and clear. Before any Activate it is 0, so the first active-team turn start
            // takes it to -1, where it no longer triggers.
            if (_remainTurn == 0)
            {
                ClearMinions();
            }
        }

        public override void Activate(ActorBase activator)
        {
            base.Activate(activator);

            ClearMinions();

            _remainTurn = _info.AliveTurn;
            _endFrame = 0;
            ActorBase target = null;
            for (var i = 0; i < extendInfos.Count; i++)
            {
                var extendInfo = extendInfos[i];
                // Damage entries are read at the same position as extend entries, so there must be
                // at least as many damage entries.
                var damageInfo = damageInfos[i];
                target = damageInfo.Target;

                _summonData.Add(new SummonElement
                {
                    Serial = damageInfo.Index,
                    Id = _info.SummonInfos[extendInfo.Index].Id,
                    Hp = damageInfo.Damage,
                    Position = extendInfo.Position,
                    Target = damageInfo.Target,
                    FrameCount = extendInfo.Frame
                });

                if (_endFrame < extendInfo.Frame)
                {
                    _endFrame = extendInfo.Frame;
                }
            }

            // The turn uses the target of the last pair.
            if(target != null)
                owner.RotateByInfo(_info.RotateInfo, target.transform);

            DoHitCameraShake();
            owner.PlaySlingActionAnimation();
            ShowBodyEffect();
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            var manager = owner.GetActorContainer();

            for (var i = 0; i < _summonData.Count; i++)
            {
                var data = _summonData[i];

                // Each record spawns only on the frame equal to its FrameCount, facing from the
                // owner toward its target.
                if (data.FrameCount == frameCount)
                {
                    var dir = (data.Target.transform.position - owner.transform.position).normalized;

                    data.MinionInst = manager.AddMinion(data.Serial, data.Id, owner.Level, owner.Team, data.Hp,
                        data.Position, dir);
                }
            }

            // The action ends at the latest summon frame; with no entries the end is 0, so it ends
            // on the first call.
            if (frameCount >= _endFrame)
            {
                IsDoing = false;
            }
        }

        private void ClearMinions()
        {
            var manager = owner.GetActorContainer();

            for (var i = 0; i < _summonData.Count; i++)
            {
                var data = _summonData[i];
                // Records whose actor is no longer in the container are skipped; the rest show a
                // death effect and are removed from the owner's team.
                var minion = manager.GetActor(data.Serial);
                if (minion == null)
                {
                    continue;
                }

                data.MinionInst.ShowDeadEffect();
                manager.RemoveAlive(owner.Team, data.Serial);
            }

            // The records are dropped after clearing, so a later turn start has nothing to remove.
            _summonData.Clear();
        }
    }
}
