/*
 * Plays a rushing sling action frame by frame from precomputed damage and extend lists. Activate
 * takes the rush end from the final damage and extend frames, attaches a trail effect to the
 * owner, and schedules a delayed turn toward the first extend target. Each UpdateAction call
 * applies at most one due damage entry. On the end frame it detaches the trail and starts the
 * splash follower, which is updated on later frames until its finish callback clears IsDoing. Init
 * must run before Activate because the splash follower is created there.
 */
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Common.Types;
using Controllers;
using UnityEngine;
using Cameras;

namespace Actions.SlingAction
{
    public class Rush : BaseSlingAction
    {
        private Common.StaticData.SlingAction.Rush _info;
        /// <summary>
        /// Follower attached to the owner and built from the splash info; its OnFinish callback is
        /// what ends the action.
        /// </summary>
        private OwnerFollowerWithBaseHitInfo _splash;

        private Actor _owner;
        private int _currentDamageIndex;
        private int _currentFrame;
        /// <summary>
        /// Frame where the rush stops and the splash begins; zero means there is nothing to rush,
        /// and Activate then ends the action at once.
        /// </summary>
        private int _rushEndFrame;
        /// <summary>
        /// Serial returned by EffectManager.Attach, kept so the trail can be detached on the end
        /// frame.
        /// </summary>
        private int _trailEffectSerial;

        public Rush(Common.StaticData.SlingAction.Rush info)
        {
            _info = info;
        }

        public override void Init(Actor owner, List<ActionDamageInfo> damageInfos, List<ActionExtendInfo> extendInfos)
        {
            base.Init(owner, damageInfos, extendInfos);

            _owner = owner;

            _splash = new OwnerFollowerWithBaseHitInfo(_owner.gameObject, _info.RushInfo.SplashInfo);
            _splash.OnFinish = OnSplashFinish;

            _rushEndFrame = 0;
        }

        public override void Activate(ActorBase activator)
        {
            base.Activate(activator);

            _currentDamageIndex = 0;
            _currentFrame = 0;
            _trailEffectSerial = 0;

            ActorBase target = null;

            _rushEndFrame = 0;
            if (damageInfos.Count > 0)
            {
                // The last damage entry's frame is used as the end, so entries are expected in
                // frame order: with frames 3, 7 and 12 the end is 12, while the first entry
                // supplies the target.
                _rushEndFrame = damageInfos[damageInfos.Count - 1].Frame;
                target = damageInfos[0].Target;
            }

            if (extendInfos.Count > 0)
            {
                // Extend entries can only push the end later: a damage end of 12 and a last extend
                // frame of 15 give 15.
                _rushEndFrame = Mathf.Max(_rushEndFrame, extendInfos[extendInfos.Count - 1].Frame);
                CoroutineManager.StartCoroutine(DelayRotate());
                // The cursor moves past the first extend entry, whose target DelayRotate uses for
                // the turn.
                ++currentExtendIndex;
            }

            owner.PlaySlingActionAnimation();

            ShowBodyEffect();

            // With no damage or extend frames past zero, only the animation and body effect play
            // and no trail is attached.
            if (_rushEndFrame == 0)
            {
                IsDoing = false;
                return;
            }

            // Add Rush Effect
            _trailEffectSerial = Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance
                .Attach(_owner.gameObject,
                    _owner.IsStrongSlingAction
                        ? _info.RushInfo.StrongRushTrailEffectPath?.GetValue()
                        : _info.RushInfo.RushTrailEffectPath?.GetValue());
        }

        /// <summary>
        /// Waits 0.1 seconds, then turns the owner toward the first extend target using RotateInfo;
        /// it ends early if the list is empty.
        /// </summary>
        private IEnumerator DelayRotate()
        {
            if (extendInfos.Count == 0)
                yield break;
            
            yield return new WaitForSeconds(0.1f);
            owner.RotateByInfo(_info.RotateInfo, extendInfos[0].Target.transform);
        }

        public override void UpdateAction(int frameCount)
        {
            // The frame is recorded before the IsDoing check, so it stays current even after the
            // action has finished.
            _currentFrame = frameCount;

            if (IsDoing == false)
            {
                return;
            }

            var delta = Time.fixedDeltaTime;

            // Attack
            if (damageInfos != null && damageInfos.Count > _currentDamageIndex)
            {
                var damageInfo = damageInfos[_currentDamageIndex];
                // Only the next entry is checked on each call, so entries sharing a frame are
                // applied on consecutive calls.
                if (damageInfo.Frame <= frameCount)
                {
                    if (damageInfo.Target != null && damageInfo.Damage > 0.0f)
                    {
                        DoHitCameraShake(damageInfo.Target);
                        
                        var target = damageInfo.Target as Actor;
                        // The combo seal and wall-hit effect apply only to non-summoner actors hit
                        // before the end frame; a hit on the end frame still deals damage.
                        if (target != null && target.IsSummoner == false &&
                            _currentFrame < _rushEndFrame)
                        {
                            target.SealComboAction(
                                _info.RushInfo.SealComboActionTurn);

                            // 이펙트 위치는 적 캐릭터와 내 캐릭터 중점에 노출
                            var pos = (damageInfo.Target.transform.position + owner.transform.position) / 2;
                            Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance
                                .Attach(_owner.transform, pos, _owner.IsStrongSlingAction
                                    ? _info.RushInfo.StrongRushHitWallEffectPath?.GetValue()
                                    : _info.RushInfo.RushHitWallEffectPath?.GetValue());
                        }

                        owner.Hit(damageInfo.Target, damageInfo.Damage,
                            AttackType.SlingAction);
                    }

                    // The cursor advances even for entries with a null target or zero damage, so
                    // they never block later entries.
                    _currentDamageIndex++;
                }
            }

            ApplyExtendInfo(frameCount);
            
            // Follower
            if (_currentFrame == _rushEndFrame)
            {
                Utility.SingletonMonoBehaviour<global::Effect.EffectManager>.Instance.Detach(_trailEffectSerial);
                _splash.Follow(
                    owner.Team == TeamType.Black ? Vector3.forward : Vector3.back,
                    owner.IsStrongSlingAction, true);
            }

            // Splash updates start on the frame after the splash is started and use the fixed
            // timestep.
            if (_currentFrame > _rushEndFrame)
            {
                _splash.Update(Time.fixedDeltaTime);
            }
        }

        /// <summary>
        /// Within this class, this callback is the only thing that ends a rush whose end frame is
        /// nonzero.
        /// </summary>
        private void OnSplashFinish()
        {
            IsDoing = false;
        }
    }
}
