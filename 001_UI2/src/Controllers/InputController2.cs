/*
 * Turns press, drag and release gestures into a slingshot aim and shot for one actor.
 * SetShotDraggablePosition fixes the anchor that the pull is measured from, and Press arms a
 * gesture. Each Drag updates the drag line, the cancel area, the guide line and the actor's
 * facing. Release returns the normalized launch direction, or false when the pull is too short.
 * Own-team and single-play input goes through a ShotCorrectionController that can lock or adjust
 * the direction, while other input is only drawn. Pull lengths are compared as squared lengths
 * against _minDragDistance, and ShakeAttacker keeps a pull shake alive between Drag and Release or
 * Shot.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Pool;
using Input;
using Common;
using Effect;
using Common.Types;
using Common.StaticData;
using Common.StaticInfo;
using DynamicInfo;
using Events;
using Utility;

namespace Controllers
{
    public class InputController2 : IInputController
    {
        /// <summary>
        /// Stays -1 until a Drag rotates the actor, and Press resets it to -1, so the first
        /// accepted drag of each gesture always rotates.
        /// </summary>
        private int _prevAngle = -1;
        private Actor _actor;

        private Vector3 _pressedWorldPos;
        private ShotCorrectionController _shotCorrectionController = new ShotCorrectionController();
        GuideLineRenderer _guideLineRenderer;

        private DragRenderer _dragRenderer;
        
        /// <summary>
        /// Compared against squared drag lengths. Enable, Disable and Press restore it to the base
        /// value.
        /// </summary>
        private float _minDragDistance;
        private Vector2 _minDragRange;
        private int _arrowSensitivity;

        private Shake.ShakeHolder _shotReadyShakeHolder = null;

        /// <summary>
        /// The base threshold is the configured minimum drag distance scaled by 1.3.
        /// </summary>
        private float _originMinDragDistance => StaticInfoManager.Instance.ArrowInfo.MinDragDistance * 1.3f;

        public InputController2(Actor actor)
        {
            _actor = actor;
        }

        /// <summary>
        /// Must run before Enable, Disable, Drag or Release, since all of them dereference the two
        /// renderers found or created here.
        /// </summary>
        public void Init()
        {
            _guideLineRenderer = Object.FindObjectOfType<GuideLineRenderer>();
            if (_guideLineRenderer == null)
                _guideLineRenderer = GuideLineRenderer.Create(GuideLineType.Default);

            _dragRenderer = Object.FindObjectOfType<DragRenderer>();
            if (_dragRenderer == null)
                _dragRenderer = DragRenderer.Create();

            // Scaled into the tenth-degree units that Drag compares angles in, so a configured 2.5
            // becomes 25.
            _arrowSensitivity = (int)(StaticInfoManager.Instance.ArrowInfo.ArrowSensitivity * 10);
            _minDragDistance = _originMinDragDistance;
            _minDragRange = new Vector2(_originMinDragDistance, _originMinDragDistance * StaticInfoManager.Instance.ArrowInfo.DragCancelAreaMaxSizeRate);
        }
        
        public void SetArrowSharer(ArrowSharer sharer)
        {
        }

        /// <summary>
        /// Only the local team sees the drag UI. The line collapses to a point at the anchor until
        /// a drag stretches it.
        /// </summary>
        public void Enable()
        {
            if (!MyInfo.Instance.IsMyTeam(_actor))
                return;

            _dragRenderer.Show(true);
            _dragRenderer.SetLine(_pressedWorldPos, _pressedWorldPos);

            _guideLineRenderer.Active(false);

            _minDragDistance = _originMinDragDistance;
        }

        public void Disable()
        {
            _guideLineRenderer.Active(false);
            _dragRenderer.Hide();

            _minDragDistance = _originMinDragDistance;
        }

        public void Shot()
        {
            ShakeAttacker(0.0f);
        }

        public void SetShotDraggablePosition(Vector3 position)
        {
            // The anchor is flattened to y = 0 before it is stored, and the drag UI appears only
            // on the actor's active turn.
            position.y = 0;
            _pressedWorldPos = position;

            if (_actor.IsActiveTurn)
                Enable();
        }

        private bool _pressed = false;
        private Vector3 _notCorrectPressedWorldPosition;

        public void Press(Vector3 worldPos, Actor pressedActor)
        {
            // Presses that land on an actor are ignored entirely.
            if (pressedActor != null)
                return;

            _prevAngle = -1;
            _pressed = true;
            _minDragDistance = _originMinDragDistance;
            _shotCorrectionController.Clear();

            // For the local team, a press more than 7 units from the anchor leaves the gesture
            // unarmed and is kept for Drag's alert. For other teams, the press point itself
            // becomes the anchor.
            if (MyInfo.Instance.IsMyTeam(_actor))
            {
                Debug.Log((worldPos - _pressedWorldPos).magnitude);
                if ((worldPos - _pressedWorldPos).magnitude > 7.0f)
                {
                    _pressed = false;
                    _notCorrectPressedWorldPosition = worldPos;
                    return;
                }
            }
            else
            {
                _pressedWorldPos = worldPos;
            }
        }

        private int _shotCancelEffectSerial;

        public bool Drag(Vector3 worldPos, Actor pressedActor)
        {
            if (pressedActor != null)
                return false;

            if(!_pressed)
            {
                // A rejected press still gives feedback: once the squared distance from it passes
                // the threshold, the drag renderer alerts, but nothing aims.
                var distance = (_notCorrectPressedWorldPosition  - worldPos).sqrMagnitude;  
                if(distance > _minDragDistance)
                    _dragRenderer.Alert();

                return false;
            }
            
            // The direction points from the finger back to the anchor, opposite the pull, which
            // makes it the launch direction. Range is the squared pull length.
            Vector3 direction = (_pressedWorldPos - worldPos).normalized;
            float range = (_pressedWorldPos - worldPos).sqrMagnitude;
            // Keeps the uncorrected direction, so the drag line follows the finger even when
            // correction locks the aim.
            Vector3 resizedDirection = direction;

            if ((MyInfo.Instance.IsSinglePlay) || MyInfo.Instance.IsMyTeam(_actor))
            {
                _shotCorrectionController.Set(Time.time, direction.normalized);
                _guideLineRenderer.SetLocked(_shotCorrectionController.IsLocked, true);

                if (_shotCorrectionController.IsLocked)
                    direction = _shotCorrectionController.LockDirection;
            }
            else
            {
                _guideLineRenderer.SetLocked(false, false);
            }

            // Scaling by the square root of range restores the true pull length, so the line ends
            // at the finger.
            _dragRenderer.SetLine(_pressedWorldPos, _pressedWorldPos - resizedDirection * Mathf.Sqrt(range));

            direction.y = 0;

            SetGuideLinePosition(direction, true);

            // 취소 범위 조절
            float growingWeight = Mathf.Min(range / StaticInfoManager.Instance.ArrowInfo.DragCancelArenaGrowingDistance, 1f);
            // Example with a max size rate of 2: a pull at or past the growing distance gives
            // weight 1 and scale 0.5. A quarter of that distance gives 1 / 0.5 = 2, which is
            // clamped to 1. The area therefore shrinks only once the weight passes 1 / rate.
            float cancelAreaScale = Mathf.Min(1f, 1f / (growingWeight * StaticInfoManager.Instance.ArrowInfo.DragCancelAreaMaxSizeRate));

            _dragRenderer.SetCancelAreaScale(cancelAreaScale);

            if (range < _minDragDistance)
            {
                // The Exist check keeps a single cancel effect alive instead of attaching a new
                // one on every short frame.
                if(!EffectManager.Instance.Exist(_shotCancelEffectSerial))
                {
                    _shotCancelEffectSerial = EffectManager.Instance.Attach(_actor.gameObject, StaticInfoManager.Instance.EffectInfo.SlingShotCancelEffectPath?.GetValue()); 
                }
                
                if (MyInfo.Instance.IsMyTeam(_actor))
                    _guideLineRenderer.Active(false);
                    
                return false;
            }

            _guideLineRenderer.Active(true);

            if (MyInfo.Instance.IsSinglePlay || MyInfo.Instance.IsMyTeam(_actor))
                EventSystem.Instance.SendMessage(EventAttributeType.OnInputPress, new OnInputPressParam());

            // After truncation, Vector3.Angle gives whole degrees from 0 to 180.
            int angle = (int)Vector3.Angle(direction, Vector3.forward);

            // Once a previous angle exists, the new angle is scaled by ten before the comparison.
            // Example: a previous value of 900 with sensitivity 25 and a new angle of 92 degrees
            // gives 920, which lies inside 875 to 925, so the actor is not turned and true is
            // returned.
            if (_prevAngle != -1)
            {
                // The spin effect plays whenever the whole-degree angle differs from the stored
                // one, even inside the sensitivity band.
                if (angle != (_prevAngle / 10))
                    EffectManager.Instance.Attach(_guideLineRenderer.gameObject, StaticInfoManager.Instance.EffectInfo.ArrowSpinEffectPath?.GetValue());

                angle *= 10;
                if (_prevAngle - _arrowSensitivity < angle && angle < _prevAngle + _arrowSensitivity)
                    return true;
            }

            Quaternion directionToAngle = Quaternion.LookRotation(direction);
            
            _actor.Rotate(directionToAngle);
            _prevAngle = angle;

            // Full pull strength keeps the ready shake running while aiming.
            ShakeAttacker(1.0f);
            
            return true;
        }

        public bool Release(Vector3 worldPos, out Vector3 direction, out float speedRate, out Vector3 position)
        {
            // These defaults are what every false return hands back.
            direction = Vector3.zero;
            speedRate = 1.0f;
            position = Vector3.zero;
            
            if (!_pressed)
                return false;
                
            direction = _pressedWorldPos - worldPos;
            direction.y = 0;
            
            float range = direction.sqrMagnitude;
            
            // A pull shorter than the threshold cancels the shot: the shake stops, and Enable
            // resets the drag line so the same anchor can be pulled again.
            if (range < _minDragDistance)
            {
                ShakeAttacker(0.0f);
                Enable();

                if (!MyInfo.Instance.IsMyTeam(_actor))
                    _guideLineRenderer.Active(false);

                return false;
            }

            if ((MyInfo.Instance.IsSinglePlay) || MyInfo.Instance.IsMyTeam(_actor))
            {
                _shotCorrectionController.Set(Time.time, direction.normalized);
                // The final direction comes from the correction controller, which may replace the
                // raw pull. The guide line is redrawn without xray and fades after the configured
                // wait.
                direction = _shotCorrectionController.Get();

                SetGuideLinePosition(direction, false);

                CoroutineManager.StartCoroutine(_guideLineRenderer.WaitAndDisable(StaticInfoManager.Instance.ArrowInfo.GuideLine.WaitDisableTime, StaticInfoManager.Instance.ArrowInfo.GuideLine.CompleteTime));
            }
            else
            {
                _guideLineRenderer.Active(false);
            }

            // On success the direction is unit length, speedRate is 1 and position is zero.
            direction = direction.normalized;
            speedRate = 1.0f;
            position = Vector3.zero;

            _dragRenderer.Hide();

            EffectManager.Instance.Attach(_actor.gameObject, StaticInfoManager.Instance.EffectInfo.ShotReleaseEffectPath?.GetValue());
            EventSystem.Instance.SendMessage(EventAttributeType.OnHideShotDragUI, new OnHideShotDragUIParam(playParticleAction: false));
            
            return true;
        }

        /// <summary>
        /// 슈터가 흔들려서 쏠것같은 느낌
        /// </summary>
        /// <param name="speedRate">흔들림의 세기로서 신경쓰지말자</param>
        private void ShakeAttacker(float speedRate)
        {
            var arrowInfo = StaticInfoManager.Instance.ArrowInfo;
            
            // Example: with a threshold of 0.5, a speedRate of 1 gives a difference of 0.5, which
            // is five steps, so five scale increments are added to the cloned base shake.
            float difference = speedRate - arrowInfo.PullingShakeThreshold;
            
            if (difference <= 0)
            {
                // A non-positive difference stops and drops any running shake. Shot passes 0,
                // which does this whenever the threshold is not negative.
                _shotReadyShakeHolder?.Release();
                _shotReadyShakeHolder = null;
                return;
            }

            // Cloning leaves the shared shake table entry unchanged when its scale is raised.
            var shkInfo = StaticInfoManager.Instance.ShakeInfos[StaticInfoManager.Instance.ArrowInfo.PullingShakeId].Clone() as ShakeInfo;

            int stepCount = (int)(difference*10.0f);
 
            shkInfo.Scale += stepCount*arrowInfo.PullingShakeScaleIncrement;

            // A running shake only has its magnitude updated, so repeated Drag calls do not stack
            // shakes.
            if (_shotReadyShakeHolder != null)
                _shotReadyShakeHolder.ShakeInstance.Magnitude = shkInfo.Scale;
            else
                _shotReadyShakeHolder = _actor.Shake(shkInfo);
        }

        /// <summary>
        /// Draws the predicted path. When needActorXray is set, it also shows team actors in xray
        /// and highlights those the path bounces off.
        /// </summary>
        private void SetGuideLinePosition(Vector3 direction, bool needActorXray)
        {
            _guideLineRenderer.Active(true);

            // A new list is built here, so removing the shooter and summoners leaves the
            // container's own collection untouched.
            var monsters = new List<ActorBase>(_actor.GetActorContainer().GetActors(_actor.Team));
            monsters.Remove(_actor);
            monsters.RemoveAll((actorBase) => (actorBase is Actor actor) && actor.IsSummoner);

            if (needActorXray)
                monsters.ForEach((mon) => mon.SetMaterialType(ActorMaterialType.Xray));

            bool enemyHit = false;

            // This is the bounce callback handed to the path calculation. An enemy bounce only
            // sets a flag, while a comboable, non-summoner actor of the same team jumps and turns
            // red xray.
            System.Action<ActorBase> boundAction = (actorBase) =>
            {
                if (actorBase.Team != _actor.Team)
                {
                    enemyHit = true;
                }
                else if ((actorBase is Actor actor) && (actor != null) && needActorXray)
                {
                    if (actor.IsSummoner == false && actor.CanComboAction)
                    {
                        actor.AnimationController.Jump();
                        actor.SetMaterialType(ActorMaterialType.RedXray);
                    }
                }
            };

            var guideLineInfo = StaticInfoManager.Instance.ArrowInfo.GuideLine;
            List<Vector3> positionList = ArenaHelper.GetGuideLinePositions(_actor, direction, _actor.GuideLineMonsterBoundCount, guideLineInfo.WallBoundCount, _actor.MaxGuideLineBoundCount, boundAction);
            // enemyHit is read after the path call returns, so it reflects only bounces reported
            // during that call. The drawn line is clamped when an enemy is hit and the actor stops
            // on hit.
            bool needToClampPosition = enemyHit && _actor.Info.MoveInfo.StopWhenHit;

            _guideLineRenderer.SetPosition(positionList, _actor.Info.MoveInfo.AttackSize, needToClampPosition);
        }

    }
}
