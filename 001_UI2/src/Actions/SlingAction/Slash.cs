/*
 * Runs a slashing sling action that pairs a follower-driven hit sequence with an optional push of
 * one target. Activate starts the follower and looks up three special extend entries, push start,
 * push collision and push end, by their index constants. UpdateAction fires the push effects on
 * exact frames, aims at the pending damage target, applies at most one due damage per call and
 * advances the follower. The action ends only when the follower has finished and the push has
 * ended, and OnFinish applies any damage still pending when the follower completes.
 */
using System.Linq;
using Actions.Effect;
using Cameras;
using Common;
using Common.Types;
using Common.StaticData.SlingAction;
using UnityEngine;

namespace Actions.SlingAction
{
    public class Slash : BaseSlingAction
    {
        private Common.StaticData.SlingAction.Slash _info;
        private OwnerFollowerWithBaseHitInfo _follower;

        private int _currentIndex;
        /// <summary>
        /// Push frames are -1 when their entry is absent; they are compared with equality against
        /// the current frame.
        /// </summary>
        private int _pushFrame;
        private int _pushEndFrame;
        private ActorBase _pushTarget;
        private int _pushTrailEffectSerial;
        private int _pushCollidedFrame;
        private Vector3 _pushCollidePos;

        /// <summary>
        /// Starts true, so a slash without a push target waits only for the follower.
        /// </summary>
        private bool _pushEnded;
        private bool _followerEnded;

        public Slash(Common.StaticData.SlingAction.SlingActionInfo info)
        {
            _info = (Common.StaticData.SlingAction.Slash)info;
        }

        public override void Init(Actor owner, System.Collections.Generic.List<Controllers.ActionDamageInfo> damageInfos, System.Collections.Generic.List<Controllers.ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

            // The follower callbacks are wired here once, so Init must run before Activate.
            _follower = new OwnerFollowerWithBaseHitInfo(owner.gameObject, _info.HitInfo, _info.RotateInfo.Time);
            _follower.OnEffectAttach = OnEffectAttach;
            _follower.OnFinish = OnFinish;
        }

        public override void Activate(ActorBase activator)
        {
            base.Activate(activator);

            _currentIndex = 0;
            // The follower starts before the empty check, so it runs even with no damage entries;
            // the last argument tells it whether any damage exists.
            _follower.Follow(Vector3.forward, owner.IsStrongSlingAction, damageInfos.Count > 0);

            _pushFrame = -1;
            _pushCollidedFrame = -1;
            _pushEndFrame = -1;
            _pushEnded = true;
            _followerEnded = false;

            // With no damage, the push frames stay -1 and no body effect or animation plays; the
            // action ends when the follower finishes.
            if (damageInfos.Count == 0)
            {
                return;
            }

            // FindIndex returns only the first entry with a matching index.
            var index = extendInfos.FindIndex(e => e.Index == Common.Constants.Action.PushTargetIndex);
            if (index != -1)
            {
                _pushEnded = false;
                _pushFrame = extendInfos[index].Frame;
                _pushTarget = extendInfos[index].Target;
            }

            index = extendInfos.FindIndex(e => e.Index == Common.Constants.Action.PushCollidedIndex);
            if (index != -1)
            {
                _pushCollidedFrame = extendInfos[index].Frame;
                _pushCollidePos = extendInfos[index].Position;
            }

            index = extendInfos.FindIndex(e => e.Index == Common.Constants.Action.PushEndedIndex);
            if (index != -1)
            {
                _pushEndFrame = extendInfos[index].Frame;
            }

            ShowBodyEffect();
            owner.PlaySlingActionAnimation();
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            // The trail follows the pushed target from the push frame onward.
            if (frameCount == _pushFrame)
            {
                _pushTrailEffectSerial =
                    Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance
                        .Attach(_pushTarget.gameObject, _info.HitInfo.PushInfo.TrailEffectPath?.GetValue());
            }

            if (frameCount == _pushCollidedFrame)
            {
                Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance
                    .Attach(owner.transform, _pushCollidePos, _info.HitInfo.PushInfo.CollisionEffectPath?.GetValue());
            }

            // At push end the trail is removed, the collision camera shake runs, and the push half
            // of the end condition is met.
            if (frameCount == _pushEndFrame)
            {
                Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance.Detach(_pushTrailEffectSerial);
                CameraShaker.Instance.StartShake(_info.HitInfo.PushInfo.CollisionCameraShakeId);

                _pushEnded = true;
            }

            var delta = Time.fixedDeltaTime;

            if (damageInfos != null && damageInfos.Count > _currentIndex)
            {
                var damageInfo = damageInfos[_currentIndex];
                // The follower target and the owner's facing are updated on every frame while this
                // entry is pending, not only when it fires.
                if (damageInfo.Target != null)
                {
                    _follower.SetTarget(damageInfo.Target.gameObject);
                    owner.Rotate(
                        Quaternion.LookRotation((damageInfo.Target.transform.position - owner.transform.position)
                            .normalized));
                }

                if (damageInfo.Frame <= frameCount)
                {
                    if (damageInfo.Target != null && damageInfo.Damage > 0.0f)
                    {
                        DoHitCameraShake(damageInfo.Target);
                        
                        owner.Hit(damageInfo.Target, damageInfo.Damage, AttackType.SlingAction);
                        owner.RotateByInfo(_info.RotateInfo, damageInfo.Target.transform);
                    }

                    // The cursor advances even when nothing was hit, so null or zero-damage
                    // entries do not stall the sequence.
                    _currentIndex++;
                }
            }

            // The end check runs before the follower update, so a finish reported during Update
            // takes effect on the next call.
            if (_followerEnded && _pushEnded)
            {
                IsDoing = false;
                return;
            }

            _follower.Update(delta);
        }

        /// <summary>
        /// The camera shake here fires only when there are no damage entries, so a slash that hits
        /// nothing still shakes.
        /// </summary>
        private void OnEffectAttach()
        {
            if (damageInfos.Count == 0)
            {
                DoHitCameraShake();    
            }
        }

        /// <summary>
        /// Applies all remaining damage at once, whatever their frames, without camera shake or
        /// rotation, then marks the follower half as done.
        /// </summary>
        private void OnFinish()
        {
            while (_currentIndex < damageInfos.Count)
            {
                var damageInfo = damageInfos[_currentIndex];
 
                if (damageInfo.Target != null && damageInfo.Damage > 0.0f)
                {
                    owner.Hit(damageInfo.Target, damageInfo.Damage, AttackType.SlingAction);
                }

                _currentIndex++;
            }
            
            _followerEnded = true;
        }
    }
}
