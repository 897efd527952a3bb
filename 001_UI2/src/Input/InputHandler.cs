/*
 * Turns the first touch or the left mouse button into a drag-and-release shot for the current
 * actor, plus long-press, actor-pick and skill-target gestures. Update only latches mouse edges.
 * Each FixedUpdate builds one InputData sample and runs long-press detection first. Then, unless
 * the state is Cant or Ping, it runs skill-target picking, shooter switching and the shot itself,
 * in that order. These steps share the state field and the pressed and sling serials, so an
 * earlier step can change the state and make a later one skip the same sample; ReadyToShot must
 * set the current actor before any step uses it.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;
using Common.StaticInfo;
using Common.Types;
using Utility;

namespace Input
{
    public class InputHandler : MonoBehaviour
    {
        /// <summary>
        /// Release lasts only inside one step, because the Up branch replaces it with Cant or Ready
        /// at once. Cant still lets long-press detection run.
        /// </summary>
        public enum State
        {
            Cant,
            Ping,
            Ready,
            Press,
            Sliding,
            Release,
        }

        private Actor _currentTurnActor = null;
        private State _currentState = State.Cant;

        private readonly Events.OnInputPressParam _pressParam = new Events.OnInputPressParam();
        private readonly List<ITouchHandler> _touchHandlers = new List<ITouchHandler>();

        /// <summary>
        /// None means no skill target is being picked. Any other value makes Down go to Ready and
        /// makes Up look for a skill target.
        /// </summary>
        private InstantSkillType _monsterPickSkillType = InstantSkillType.None;

        public State CurrentState
        {
            get
            {
                return _currentState;
            }
        }

        /// <summary>
        /// Seconds between drag syncs, read from static data on each access.
        /// </summary>
        public static float ChangeNotifyInterval
        {
            get
            {
                return StaticInfoManager.Instance.ArrowInfo.SyncIntervalTime;
            }
        }

        public void AddTouchHandler(ITouchHandler touchHandler)
        {
            // Duplicates by reference are ignored, so each handler is called once per
            // notification.
            var foundHandler = _touchHandlers.Find( (ITouchHandler handler) => { return handler == touchHandler; } );
            if(foundHandler == null)
            {
                _touchHandlers.Add(touchHandler);
            }
        }

        public void RemoveTouchHandler(ITouchHandler touchHandler)
        {
            _touchHandlers.Remove(touchHandler);
        }

        private void InvokeShotReleased(Vector3 dir, float speedRate, Vector3 position)
        {
            // Handlers run in the order they were added, and one returning false keeps the rest
            // from hearing this notification. The other Invoke methods follow the same rule.
            for(int i = 0; i < _touchHandlers.Count; ++i)
            {
                if(!_touchHandlers[i].OnShotReleased(dir, speedRate, position))
                {
                    break;
                }
            }
        }

        private void InvokeShotInputChanged(SyncArrowState state, Vector3 worldPosition)
        {
            for(int i = 0; i < _touchHandlers.Count; ++i)
            {
                // Reads the current actor's serial, so ReadyToShot must have run first.
                if(!_touchHandlers[i].OnShotInputChanged(_currentTurnActor.Serial, state, worldPosition))
                {
                    break;
                }
            }
        }

        private void InvokeChangeShotActor(int serial)
        {
            for(int i = 0; i < _touchHandlers.Count; ++i)
            {
                if(!_touchHandlers[i].OnChangeShotActor(serial))
                {
                    break;
                }
            }
        }

        private void InvokeSelectActor(int serial)
        {
            for(int i = 0; i < _touchHandlers.Count; ++i)
            {
                if (!_touchHandlers[i].OnSelectActor(serial))
                {
                    break;
                }
            }
        }

        private void InvokeActiveToggledInstantSkill(int serial)
        {
            for (int i = 0; i < _touchHandlers.Count; ++i)
            {
                if (!_touchHandlers[i].OnActiveToggledInstantSkill(serial))
                {
                    break;
                }
            }
        }

        private bool InputAvailable()
        {
            // Single play outside missions accepts input for any actor; otherwise input is
            // accepted only for actors on the local team.
            if (DynamicInfo.MyInfo.Instance.IsSinglePlay && !DynamicInfo.MyInfo.Instance.IsSingleMission)
            {
                return true;
            }

            if(DynamicInfo.MyInfo.Instance.IsOurTeam(_currentTurnActor))
            {
                return true;
            }

            return false;
        }

        public void ReadyToShot(Actor actor)
        {
            _currentTurnActor = actor;

            if (InputAvailable())
            {
                _currentState = State.Ready;
            }
            else
            {
                _currentState = State.Cant;
            }
        }

        /// <summary>
        /// Leaves the state unchanged when input is not allowed, unlike ReadyToShot, which sets
        /// Cant.
        /// </summary>
        public void SetReady()
        {            
            if (InputAvailable())
            {
                _currentState = State.Ready;
            }
        }

        public void SetCant()
        {
            _currentState = State.Cant;
        }

        public void SetMonsterPickSkillType(InstantSkillType selectType)
        {
            _monsterPickSkillType = selectType;
        }

        public void CancelShot()
        {
            _currentState = State.Cant;
        }

        private bool _mouseDownLatched;
        private bool _mouseUpLatched;

        private void Update()
        {
            // Button edges last one frame, so they are held here until a physics step reads them.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                _mouseDownLatched = true;
            }
            if (UnityEngine.Input.GetMouseButtonUp(0))
            {
                _mouseUpLatched = true;
            }
        }

        private void FixedUpdate()
        {
            InputData data = CreateInputData();

            // Runs before the state check, so long presses on monsters are detected even while
            // shooting is blocked. It also sets the pressed serial that ProcessShot passes to the
            // actor in the same step.
            ProcessLongPress(data);

            if(_currentState == State.Cant)
            {
                return;
            }

            if(_currentState == State.Ping)
            {
                ProcessPing();
                return;
            }

            // Order matters: the first two steps can set Ready on an Up, which makes ProcessShot
            // ignore that Up. No shot fires when a skill target or a new shooter is picked.
            ProcessSelectSkillTarget(data);
            ProcessPickShot(data);
            ProcessShot(data);
        }

        private void ProcessPing()
        {

        }

        private InputData CreateInputData()
        {
            InputData data;
            data = new InputData();

            if (Application.isMobilePlatform)
            {
                // With no touches the sample stays Unknown at position zero.
                if (UnityEngine.Input.touches.Length == 0)
                {
                    return data;
                }

                // Only the first touch is read; a Canceled phase falls to default and stays
                // Unknown.
                Touch touch = UnityEngine.Input.touches[0];
                data.Position = touch.position;

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        data.State = InputData.InputState.Down;
                        break;
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        data.State = InputData.InputState.Press;
                        break;
                    case TouchPhase.Ended:
                        data.State = InputData.InputState.Up;
                        break;
                    default:
                        break;

                }
            }
            else
            {
                data.Position = UnityEngine.Input.mousePosition;

                // A latched Down wins over the held button, and the Up latch is consumed only once
                // the button is no longer held. A click that starts and ends between two steps
                // gives Down in one step and Up in the next.
                if (_mouseDownLatched)
                {
                    _mouseDownLatched = false;
                    data.State = InputData.InputState.Down;
                }
                else if (UnityEngine.Input.GetMouseButton(0))
                {
                    data.State = InputData.InputState.Press;
                }
                else if (_mouseUpLatched)
                {
                    _mouseUpLatched = false;
                    data.State = InputData.InputState.Up;
                }
            }

            return data;
        }

        private Vector3 _downPosition;
        private void ProcessShot(InputData data)
        {
            if (data.State == InputData.InputState.Unknown)
            {
                return;
            }

            Vector3 worldPosition = GetClickedWorldPosition(data.Position);
            if (data.State == InputData.InputState.Down)
            {
                // Kept for ProcessLongPress, which releases the actor at this point if a long
                // press interrupts the shot.
                _downPosition = worldPosition;

                // Over UI, or while a skill target is being picked, the press becomes Ready
                // without starting a shot.
                if (UIRaycaster.Instance?.IsEntered(data.Position) == true ||
                    _monsterPickSkillType != InstantSkillType.None)
                {
                    _currentState = State.Ready;
                    return;
                }
                
                InvokeShotInputChanged(SyncArrowState.Press, worldPosition);

                _currentState = State.Press;

                // Marks the shooter, so ProcessPickShot does not switch to the actor that is
                // already shooting.
                _slingTargetSerial = _currentTurnActor.Serial;
                _currentTurnActor.Press(worldPosition, _pressedMonsterSerial);
            }
            else if ( data.State == InputData.InputState.Press)
            {
                // Moves only from Press or Sliding; the first Press sample turns Press into
                // Sliding.
                if (_currentState != State.Press && _currentState != State.Sliding)
                {
                    return;
                }

                _currentState = State.Sliding;

                _currentTurnActor.Drag(worldPosition, _pressedMonsterSerial);

                // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.1 interval and a
                // 0.02 step, the drag is synced about every fifth or sixth step, once the sum
                // passes the interval.
                _inputSyncElapsed += Time.deltaTime;
                if (ChangeNotifyInterval < _inputSyncElapsed)
                {
                    InvokeShotInputChanged(SyncArrowState.Drag, worldPosition);
                    _inputSyncElapsed = 0f;
                }
            }
            else if (data.State == InputData.InputState.Up)
            {
                // Only a drag that reached Sliding can release. A Down followed directly by Up
                // leaves the state at Press until the next Down.
                if (_currentState != State.Sliding)
                {
                    return;
                }

                InvokeShotInputChanged(SyncArrowState.Release, worldPosition);

                _currentState = State.Release;

                Vector3 direction;
                float speedRate;
                Vector3 position;

                // True means the actor accepted the shot, and the state stays Cant until the next
                // ReadyToShot or SetReady. Otherwise the player may aim again from Ready.
                if (_currentTurnActor.Release(worldPosition, out direction, out speedRate, out position))
                {
                    _currentState = State.Cant;

                    TapticPlugin.TapticManager.Notification(TapticPlugin.NotificationFeedback.Success);
                    SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnInputRelease, new Events.OnInputReleaseParam(true));

                    InvokeShotReleased(direction, speedRate, position);
                }
                else
                {
                    _currentState = State.Ready;

                    SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnInputRelease, new Events.OnInputReleaseParam(false));
                }
            }
        }

        private float _inputSyncElapsed;

        
        private Vector3 GetClickedWorldPosition(Vector3 clickPoint)
        {
            // Clamps to the screen so an off-screen pointer still casts a ray.
            clickPoint.x = Mathf.Clamp(clickPoint.x, 0, Screen.width);
            clickPoint.y = Mathf.Clamp(clickPoint.y, 0, Screen.height);
            
            Ray ray = Cameras.CameraManager.Instance.GetActiveCamera().ScreenPointToRay(clickPoint);
            RaycastHit[] hits = Physics.RaycastAll(ray, float.MaxValue);
            int inputRaycastable = LayerMask.NameToLayer("InputRaycastable");

            // Takes the first hit on the InputRaycastable layer in the array's order and flattens
            // it to y = 0. With no such hit, it returns the clamped screen point unchanged.
            for(int i = 0; i < hits.Length; ++i)
            {
                if(hits[i].collider.gameObject.layer == inputRaycastable)
                {
                    Vector3 point = hits[i].point;
                    point.y = 0;
                    return point;
                }
            }

            return clickPoint;
        }

        private float _pressElapsed = 0;
       
        private int _pressedMonsterSerial;
        private int _slingTargetSerial;

        private void ProcessLongPress(InputData data)
        {
            // Presses over UI are ignored and leave the serials as they were.
            if (UIRaycaster.Instance?.IsEntered(data.Position) == true)
            {
                return;
            }

            Actor pressedMonster = GetPressedMonster(data.Position, new List<ActorType>() { ActorType.Monster });
            // Any sample not over a monster, including Unknown ones, clears both serials, so a
            // drag that leaves the monster cannot later pick it as the new shooter.
            if(pressedMonster == null)
            {
                _pressedMonsterSerial = 0;
                _slingTargetSerial = 0;
                return;
            }

            if ( data.State == InputData.InputState.Down)
            {
                _pressElapsed = 0;

                _pressedMonsterSerial = pressedMonster.Serial;
            }
            else if (data.State == InputData.InputState.Press)
            {
                // Time counts only while the pointer stays on the monster pressed at Down.
                if(_pressedMonsterSerial != pressedMonster.Serial)
                {
                    return;
                }

                _pressElapsed += Time.deltaTime;
                if (StaticInfoManager.Instance.DirectingInfo.ActorToolTipPressTime < _pressElapsed)
                {
                    SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnMonsterLongPressed, new Events.OnMonsterLongPressedParam(pressedMonster.Serial));
                    _pressedMonsterSerial = 0;
                    _slingTargetSerial = 0;
                    // A shot in progress is released at its own Down point, its outputs discarded,
                    // and aiming restarts from Ready.
                    if (_currentState == State.Press || _currentState == State.Sliding)
                    {
                        Vector3 direction, position;
                        float speedRate;
                        _currentTurnActor.Release(_downPosition, out direction, out speedRate, out position);
                        _currentState = State.Ready;
                    }
                }
            }
        }

        private void ProcessSelectSkillTarget(InputData data)
        {
            if (data.State != InputData.InputState.Up)
            {
                return;
            }

            if(_monsterPickSkillType == InstantSkillType.None)
            {
                return;
            }

            // Only actors on the ActorSkillPick layer are candidates, and the nearest one with an
            // Actor component is taken.
            Actor targetActor = GetPressedSkillTarget(data.Position, _currentTurnActor.Team, _monsterPickSkillType);
            if(targetActor == null)
            {
                return;
            }

            if (targetActor.IsDead)
            {
                return;
            }

            // Choosing a live target ends pick mode and returns to Ready, which also keeps
            // ProcessShot from treating this Up as a release.
            this.InvokeActiveToggledInstantSkill(targetActor.Serial);
            _currentState = State.Ready;
            _monsterPickSkillType = InstantSkillType.None;
        }


        private void ProcessPickShot(InputData data)
        {
            // Heroes are picked here too, so InvokeSelectActor reports them, though only monsters
            // can become the shooter.
            Actor pickedActor = GetPressedMonster(data.Position, new List<ActorType>() { ActorType.Monster, ActorType.Hero });
            if (pickedActor == null)
            {
                return;
            }

            if (data.State == InputData.InputState.Up)
            {
                InvokeSelectActor(pickedActor.Serial);

                // The press must have started on this monster, and it must not be the actor
                // already shooting.
                if(_pressedMonsterSerial != pickedActor.Serial
                    || _slingTargetSerial == pickedActor.Serial)
                {
                    return;
                }

                if (_currentState != State.Sliding
                    && _currentState != State.Press)
                {
                    return;
                }

                if (pickedActor.Info.ActorInfo.Type == ActorType.Hero)
                {
                    return;
                }

                if (_currentTurnActor.Team != pickedActor.Team)
                {
                    return;
                }

                // Setting Ready here makes ProcessShot skip this Up, so the current actor does not
                // fire.
                _currentState = State.Ready;
                InvokeChangeShotActor(pickedActor.Serial);
                pickedActor.GetActorContainer().ShowShotableEffectAll(true);                
            }
        }

        private Actor GetPressedMonster(Vector3 clickPoint, List<ActorType> checker)
        {
            clickPoint.x = Mathf.Clamp(clickPoint.x, 0, Screen.width);
            clickPoint.y = Mathf.Clamp(clickPoint.y, 0, Screen.height);

            Ray ray = Cameras.CameraManager.Instance.GetActiveCamera().ScreenPointToRay(clickPoint);
            RaycastHit[] hits = Physics.RaycastAll(ray, float.MaxValue);

            List<RaycastHit> sortedHits = new List<RaycastHit>(hits);
            // Sorts hits nearest first so the closest matching actor wins. Nearer hits with no
            // Actor, or of another type, are passed over rather than blocking the ray.
            sortedHits.Sort((a, b) =>
            {
                if (a.distance < b.distance)
                {
                    return -1;
                }

                return 1;
            });


            for (int i = 0; i < sortedHits.Count; ++i)
            {
                Actor pickableActor = sortedHits[i].collider.gameObject.GetComponent<Actor>();
                if (pickableActor == null)
                {
                    continue;
                }

                if(checker.Contains(pickableActor.Info.ActorInfo.Type))
                {
                    return pickableActor;
                }
            }

            return null;
        }

        private Actor GetPressedSkillTarget(Vector3 clickPoint, TeamType team, InstantSkillType instantSkillType)
        {
            clickPoint.x = Mathf.Clamp(clickPoint.x, 0, Screen.width);
            clickPoint.y = Mathf.Clamp(clickPoint.y, 0, Screen.height);

            Ray ray = Cameras.CameraManager.Instance.GetActiveCamera().ScreenPointToRay(clickPoint);
            RaycastHit[] hits = Physics.RaycastAll(ray, float.MaxValue, LayerMask.GetMask("ActorSkillPick"));

            List<RaycastHit> sortedHits = new List<RaycastHit>(hits);
            sortedHits.Sort((a, b) =>
            {
                if (a.distance < b.distance)
                {
                    return -1;
                }

                return 1;
            });


            for (int i = 0; i < sortedHits.Count; ++i)
            {
                Actor pickableActor = sortedHits[i].collider.gameObject.GetComponent<Actor>();
                if (pickableActor == null)
                {
                    continue;
                }

                return pickableActor;
            }

            return null;
        }

        /// <summary>
        /// A default sample has State Unknown and position zero.
        /// </summary>
        private struct InputData
        {
            public enum InputState
            {
                Unknown,

                Down,
                Press,
                Up
            }

            public InputState State;
            public Vector2 Position;
        }
    }
}
