/*
 * Launches volleys of missiles, one per extend info tagged DoActionIndex, in frame order. Each
 * volley has one missile per configured missile info. It is built the first time its volley index
 * is reached and is kept in _allMissiles for later activations. A missile with global index
 * volley*count+i flies to the position of the extend info whose Index equals that number. Damage
 * entries are applied once their frame has come. The action ends when the last volley's missiles
 * are all inactive and the EndActionIndex frame has been reached.
 */
using System.Collections.Generic;
using System.Linq;
using Actions.Effect;
using Common.StaticData.SlingAction;
using Controllers;
using DynamicInfo;
using Events;
using UnityEngine;
using Utility;
using Effect;

namespace Actions.SlingAction
{
    public class Missile : BaseSlingAction
    {
        private Common.StaticData.SlingAction.Missile _info;
        private State _currentState;

        /// <summary>
        /// The outer index is the volley index, matching _doActionFrames; each inner list holds one
        /// missile per MissileInfos entry.
        /// </summary>
        private List<List<MoveTargetPositionWithMissileInfo>> _allMissiles = new List<List<MoveTargetPositionWithMissileInfo>>();

        /// <summary>
        /// Sorted frames of the DoActionIndex extend infos, rebuilt on every Activate.
        /// </summary>
        private List<int> _doActionFrames = new List<int>();
        private int _endActionFrame;

        private int _currentActivateIndex;
        private int _currentDamageIndex;
        
        private bool _missilesEnded;

        public Missile(Common.StaticData.SlingAction.SlingActionInfo info)
        {
            _info = (Common.StaticData.SlingAction.Missile) info;
        }

        public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);
            _currentState = State.Ready;
        }

        public override void Activate(ActorBase activator)
        {
            base.Activate(activator);

            _currentActivateIndex = 0;
            _currentDamageIndex = 0;
            _missilesEnded = false;

            _currentState = State.Active;

            _endActionFrame = extendInfos.Find(e => e.Index == Common.Constants.Action.EndActionIndex).Frame;

            _doActionFrames.Clear();
            _doActionFrames.AddRange(extendInfos
                .Where(extendInfo => extendInfo.Index == Common.Constants.Action.DoActionIndex)
                .OrderBy(extendInfo => extendInfo.Frame)
                .Select(extendInfo => extendInfo.Frame));
        }

        public override void UpdateAction(int frameCount)
        {
            // Both conditions are needed: missiles can land before the end frame, and the end
            // frame can pass while the last volley is still flying.
            if (_currentState == State.Active && _missilesEnded && _endActionFrame <= frameCount)
            {
                _currentState = State.Ready;
                IsDoing = false;
            }

            // At most one volley starts per update, so two volleys due on the same frame start on
            // consecutive updates.
            if (_currentActivateIndex < _doActionFrames.Count && frameCount >= _doActionFrames[_currentActivateIndex])
            {
                ShowBodyEffect();
                owner.PlaySlingActionAnimation();

                // A volley is built only the first time its index is reached; later activations
                // reuse the same missile objects and their OnFinished handlers.
                if (_currentActivateIndex >= _allMissiles.Count)
                {
                    var missiles = new List<MoveTargetPositionWithMissileInfo>();
                    for (int i = 0; i < _info.MissileInfos.Count; i++)
                    {
                        // The global index: with 3 missile infos, volley 2 missile 1 gets 2*3+1 =
                        // 7.
                        var missile = new MoveTargetPositionWithMissileInfo(owner.gameObject, _info.MissileInfos[i], _currentActivateIndex * _info.MissileInfos.Count + i);
                        missile.OnFinished += OnFinish;
                        missiles.Add(missile);
                    }

                    _allMissiles.Add(missiles);
                }

                for (int i = 0; i < _allMissiles[_currentActivateIndex].Count; i++)
                {
                    int missileIndex = _currentActivateIndex * _info.MissileInfos.Count + i;
                    // Looks up the target position by the same global index, so the extend infos
                    // need an entry for every missile.
                    _allMissiles[_currentActivateIndex][i].Go(extendInfos.Find(e => e.Index == missileIndex).Position, owner.IsStrongSlingAction);
                }
                _currentActivateIndex++;
            }

            var deltaTime = Time.fixedDeltaTime;

            foreach (var missiles in _allMissiles)
            {
                foreach (var missile in missiles)
                {
                    missile.Update(deltaTime, frameCount);
                }
            }

            while (damageInfos.Count > _currentDamageIndex)
            {
                var damageInfo = damageInfos[_currentDamageIndex];
                // Uses <=, so entries whose frame has already passed are still applied on this
                // update.
                if (damageInfo.Frame <= frameCount)
                {
                    if (damageInfo.Target != null)
                    {
                        owner.Hit(damageInfo.Target, damageInfo.Damage, Common.Types.AttackType.SlingAction);
                    }
                    _currentDamageIndex++;
                }
                else
                {
                    break;
                }
            }
        }

        private void OnFinish(MoveTargetPositionWithMissileInfo obj)
        {
            // Finds the volley that holds the finished missile.
            int index = _allMissiles.IndexOf(_allMissiles.Find(list => list.Contains(obj) == true));
            if (index < 0)
            {
                Debug.LogError("ActivateIndex not found!");
                return;
            }

            // Returns while any missile in the same volley is still active, so only the last one
            // to finish goes on.
            foreach (var missile in _allMissiles[index])
            {
                if (missile.Active)
                    return;
            }

            // Only the final volley finishing marks the missiles as ended; earlier volleys
            // finishing do not affect when the action ends.
            if (index == _doActionFrames.Count - 1)
            {
                _missilesEnded = true;
            }
        }

        private enum State
        {
            Ready,
            Active,
        }
    }
}
