/*
 * Replays the normal-attack hits of a shot result at their frames. GoHit replaces any pending hits
 * with the new list and resolves targets at that time. FixedUpdate fires every hit whose frame
 * equals the current one, either as a wall hit when no target was found or through the actor's Hit
 * call with camera shake.
 */
using System.Collections.Generic;
using Cameras;
using Dratavex.Network.Protocol;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using DG.Tweening;
using UnityEngine;

namespace Controllers {
    public class NormalHitController {
        private Actor _actor;

        private struct NormalHitInfo {
            public int FrameCount;
            public ActorBase Target;
            public int Damage;
            public bool BackAttack;
            public Vector3 HitPoint;
        }

        private List<NormalHitInfo> _hitInfos;
        /// <summary>
        /// Next hit to fire; entries before it have already been handled.
        /// </summary>
        private int index;

        public NormalHitController(Actor actor) {
            _actor = actor;
            _hitInfos = new List<NormalHitInfo>();
        }

        public bool IsEnd {
            // True when no hit was given or all have fired, since the list is cleared once the
            // index passes its end.
            get { return _hitInfos.Count == 0; }
        }

        public void GoHit(ShotResult shotResult) {
            // Hits left from an earlier shot are dropped before the new hits are added, so index
            // can restart at 0.
            _hitInfos.Clear();
            for (int i=0; i<shotResult.HitInfos.Count; ++i) {
                var info = shotResult.HitInfos[i];

                _hitInfos.Add(new NormalHitInfo() {
                    FrameCount = info.FrameCount,
                    Target = _actor.GetActorContainer().GetActor(info.TargetSerial),
                    Damage = info.Damage,
                    BackAttack = info.BackAttack,
                    HitPoint = new Vector3(info.HitPoint.X, 0, info.HitPoint.Y)
                });
            }
            index = 0;
        }

        public void FixedUpdate(int frameCount) {
            if(_hitInfos.Count == 0) {
                return;
            }

            while(index < _hitInfos.Count) {
                var hitInfo = _hitInfos[index];

                // Frames are matched exactly and in list order, so hits must be sorted by frame
                // and fire only when called with their exact frame; later entries wait behind the
                // first one that does not match.
                if(hitInfo.FrameCount != frameCount) {
                    break;
                }
                ++index;

                if (hitInfo.Target == null) {
                    CameraShaker.Instance.StartShake(StaticInfoManager.Instance.DirectingInfo.CameraShakePreset.HitWallId);
                    Effect.EffectManager.Instance.Attach(_actor.transform, hitInfo.HitPoint, StaticInfoManager.Instance.EffectInfo.HitWallEffectPath?.GetValue());
                }else {
                    //もしもこれが強カウンター攻撃なら強いUniqueId、でなければ通常のUniqueIdでShake
                    if (_actor.IsStrongNormalHit)
                    {
                        // A strong hit always shakes; otherwise the camera shakes only when the
                        // mover's speed exceeds IgnoreHitShakeSpeed.
                        CameraShaker.Instance.StartShake(_actor.Info.ActorInfo.StrongHitCameraShakeId);
                    }
                    else if (StaticInfoManager.Instance.DirectingInfo.IgnoreHitShakeSpeed < _actor.MoveController.Speed)
                    {
                        CameraShaker.Instance.StartShake(_actor.Info.ActorInfo.HitCameraShakeId);
                    }

                    var attackType = AttackType.Normal;
                    if (hitInfo.BackAttack) {
                        // Flags combine, so a back attack is Normal with BackAttack added.
                        attackType |= AttackType.BackAttack;
                    }
                    _actor.Hit(hitInfo.Target, hitInfo.Damage, attackType, null, 0);
                }
            }

            if(index >= _hitInfos.Count) {
                _hitInfos.Clear();
            }
        }
    }
}
