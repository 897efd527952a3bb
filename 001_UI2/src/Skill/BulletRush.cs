/*
 * Drives a bullet that rushes through a target and then splashes, timed entirely by server result
 * frames. SetSkillResult reads the key frames (attack, collision, splash start, end) from the
 * result list. UpdateAction, called once per frame, moves the bullet along MissileActivate
 * positions, starts the attack at the Attack frame, plays the collision effects, applies Damage
 * entries and steps the splash follower. The skill stops only when the end frame is reached and
 * the splash has reported that it finished.
 */
using System.Collections;
using UnityEngine;

using Type = Common.Types;

using Controllers;
using Effect;
using Events;
using Actions.Effect;
using Cameras;
using Utility;

namespace Skill
{
    class BulletRush : SkillImpl
    {
        private enum State
        {
            Ready,
            Hit,
            Active,
        }

        private Actor _summoner;

        private Common.StaticData.Skill.BulletRush _skillInfo;
        private SkillResultInfo _attackInfo;

        private int _endFrame;
        /// <summary>
        /// Frame of the Marking entry, treated as the moment the bullet meets the rush target. It
        /// is -1 when that entry is absent.
        /// </summary>
        private int _rushTargetCollidedFrame;
        /// <summary>
        /// Frame of the SkillEnd entry, when the splash begins. It is -1 when that entry is absent.
        /// </summary>
        private int _splashStartFrame;

        private GameObject _bulletObject;
        private ActorBase _rushTarget;
        /// <summary>
        /// Index of the last MissileActivate entry applied, so the position scan resumes from
        /// there.
        /// </summary>
        private int _bulletPositionIndex;

        private OwnerFollowerWithBaseHitInfo _splash;

        private bool _splashFinished;

        private int _bulletEffectSerial;
        private int _trailEffectserial;

        private State _currentState;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _skillInfo = _intergrateInfo as Common.StaticData.Skill.BulletRush;

            // Created at the scene root rather than under this skill, so its position is always
            // set in world space.
            _bulletObject = new GameObject("Bullet");
            _splash = new OwnerFollowerWithBaseHitInfo(_bulletObject, _skillInfo.RushInfo.SplashInfo);
            // Plain assignment rather than +=, so this is the splash's only finish handler.
            _splash.OnFinish = OnSplashFinish;
        }

        public override void SetSkillResult(System.Collections.Generic.List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            _bulletPositionIndex = 0;

            _attackInfo = _resultInfos.Find(e => e.Param.Key == Type.SkillResultParameterType.Attack);

            // _endFrame is the later of the last result frame and the EndFrame entry. For
            // example, a last entry at 40 with EndFrame at 55 gives 55. A missing
            // EndFrame entry makes Find return null and this line throws.
            _endFrame = _resultInfos[_resultInfos.Count - 1].FrameCount;
            _endFrame = Mathf.Max(_endFrame,
                _resultInfos.Find(i => i.Param.Key == Type.SkillResultParameterType.EndFrame).FrameCount);

            // A missing Marking entry becomes -1 through ?. and ?? instead of throwing.
            _rushTargetCollidedFrame = _resultInfos.Find(e => e.Param.Key == Type.SkillResultParameterType.Marking)?.FrameCount ?? -1;
            // Without a SkillEnd entry the value is -1. For non-negative frames the splash then
            // updates and every Damage hit shakes the camera from the start of Active, while
            // Follow is never called.
            _splashStartFrame = _resultInfos.Find(e => e.Param.Key == Type.SkillResultParameterType.SkillEnd)?.FrameCount ?? -1;

            _rushTarget = _resultInfos.Find(i => i.Param.Key == Type.SkillResultParameterType.LockOnTarget)?.HitActor;

            _splashFinished = false;
            // Depends on _summoner from ActiveSkill. If this runs before ActiveSkill has ever been
            // called, the summoner is null and this line throws.
            _bulletObject.transform.position = _summoner.transform.position;
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);
            _summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);
            _currentState = State.Ready;
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            // Unlike the state change below, the base Hit runs for every hit, not only the first.
            base.Hit(defender, isBackAttack);

            if (_currentState != State.Ready) { return; }

            _currentState = State.Hit;
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(defender.Serial, _skillInfo.Id));
        }

        public override void Arrived()
        {
            base.Arrived();

            if (_currentState == State.Ready)
            {
                // Arrived moves to Hit without sending a marking event, so the attack can start
                // with nothing marked.
                _currentState = State.Hit;
            }
        }

        public override void TurnEnd(Type.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            SkillEnd();
        }

        private IEnumerator DoAction(float delay)
        {
            yield return new WaitForSeconds(delay);
            base.DoAttackSkillAction();

            // The Attack entry's hit actor supplies the serial, so _attackInfo and its HitActor
            // must exist.
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _attackInfo.HitActor.Serial));
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            base.UpdateMove(frameCount);

            UpdateBulletPosition(frameCount);

            // The bullet effect and attack coroutine start once, at the Attack frame.
            // _attackInfo must exist, or reading FrameCount throws.
            if (_currentState == State.Hit && _attackInfo.FrameCount <= frameCount)
            {
                // NOTE: Bullet effect
                _currentState = State.Active;
                _bulletEffectSerial = SingletonMonoBehaviour<EffectManager>.Instance.Attach(_bulletObject, _skillInfo.BulletEffectPath?.GetValue());
                CoroutineManager.StartCoroutine(DoAction(_skillInfo.ShotAction.SkillAtk_Animation_DelayTime));
            }

            if (_currentState != State.Active)
            {
                return;
            }

            // This is an exact match, so UpdateAction has to be called for this very frame or the
            // first-collision shake and effects never play.
            if (frameCount == _rushTargetCollidedFrame)
            {
                CameraShaker.Instance.StartShake(_skillInfo.RushInfo.FirstHitCameraShakeId);

                if(_skillInfo.RemoveBulletEffectAfterCollision)
                {
                    SingletonMonoBehaviour<EffectManager>.Instance.Detach(_bulletEffectSerial);
                }

                if (_rushTarget != null)
                {
                    SingletonMonoBehaviour<EffectManager>.Instance.Attach(_rushTarget.gameObject, _skillInfo.FirstCollisionEffectPath?.GetValue());
                    _trailEffectserial = SingletonMonoBehaviour<EffectManager>.Instance.Attach(_rushTarget.gameObject, _skillInfo.RushInfo.RushTrailEffectPath?.GetValue());
                }
            }

            // Each Damage result is applied once, in frame order. The camera shake is limited to
            // splash-phase hits and is skipped for hits before the splash.
            while (_index < _resultInfos.Count && _resultInfos[_index].FrameCount <= frameCount)
            {
                var resultInfo = _resultInfos[_index];
                if (resultInfo.Param.Key == Type.SkillResultParameterType.Damage)
                {
                    if (frameCount >= _splashStartFrame)
                    {
                        DoHitCameraShake();
                    }

                    // Damage is dealt through the summoner, not the owner.
                    _summoner.Hit(resultInfo.HitActor, float.Parse(resultInfo.Param.Value), Type.AttackType.Skill, _skillInfo.HitEffectPath?.GetValue(), Id);
                }
                ++_index;
            }

            if (_splashStartFrame == frameCount)
            {
                SingletonMonoBehaviour<EffectManager>.Instance.Detach(_trailEffectserial);
                // The splash direction depends on team. Black goes forward and the other team goes
                // back, away from the side that fired.
                _splash.Follow(
                    Owner.Team == Type.TeamType.Black ? Vector3.forward : Vector3.back,
                    false,
                    true);
            }

            if (_splashStartFrame <= frameCount)
            {
                // The splash advances by the fixed time step, so each UpdateAction call counts as
                // one fixed update.
                _splash.Update(Time.fixedDeltaTime);
            }

            // Reaching _endFrame is not enough on its own. IsDoing stays true until OnSplashFinish
            // has set the flag.
            if (_endFrame <= frameCount && _splashFinished)
            {
                SingletonMonoBehaviour<EffectManager>.Instance.Detach(_bulletEffectSerial);
                IsDoing = false;
            }
        }

        private void OnSplashFinish()
        {
            _splashFinished = true;
        }

        /// <summary>
        /// Moves the bullet to the latest MissileActivate entry already reached. For example, with
        /// entries at frames 10 and 20 and frameCount 15, the bullet goes to the frame-10 position
        /// and that index is stored. The next call starts again there. Only a future
        /// MissileActivate entry stops the scan, and entries of other kinds are skipped.
        /// </summary>
        private void UpdateBulletPosition(int frameCount)
        {
            for (int i = _bulletPositionIndex; i < _resultInfos.Count; i++)
            {
                SkillResultInfo info = _resultInfos[i];
                if (info.Param.Key != Type.SkillResultParameterType.MissileActivate)
                {
                    continue;
                }
                if (info.FrameCount > frameCount)
                {
                    break;
                }
                _bulletPositionIndex = i;
                _bulletObject.transform.position = info.Position;
            }
        }
    }
}
