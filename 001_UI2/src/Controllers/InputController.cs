/*
 * Turns press, drag and release into an aimed shot for one actor. Press arms aiming. Each Drag
 * measures the ground-plane pull, turns the actor to face it and shows an arrow from the
 * ArrowSharer, bounded by the minimum and the cancel distance. Release reads direction, speed rate
 * and landing point from that arrow and tells whether the shot counts. Disable and Shot drop the
 * press and hide the arrow.
 */
using Arrows;
using Common.StaticData;
using Common.StaticInfo;
using DynamicInfo;
using Pool;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Aims by pulling back from the monster itself: our press must land on it (the other team's
    /// presses come synced without an actor), the shot goes away from the finger, shown by the
    /// arrow that suits the monster's move, and a pull shorter than the minimum drag cancels.
    /// </summary>
    public class InputController : IInputController
    {
        private readonly Actor _actor;
        private ArrowSharer _arrowSharer;
        private AbstractArrow _arrow;
        /// <summary>
        /// Set by Press and cleared by Release, Shot and Disable; Drag and Release act only while
        /// it is set.
        /// </summary>
        private bool _pressed;
        private bool _enabled = true;

        private float MinDragDistance { get { return StaticInfoManager.Instance.ArrowInfo.MinDragDistance; } }
        private float MaxDragDistance { get { return StaticInfoManager.Instance.ArrowInfo.DragCancelArenaGrowingDistance; } }

        public InputController(Actor actor)
        {
            _actor = actor;
        }

        public void Init()
        {
        }

        public void SetArrowSharer(ArrowSharer sharer)
        {
            _arrowSharer = sharer;
        }

        public void Enable()
        {
            _enabled = true;
        }

        public void Disable()
        {
            _enabled = false;
            _pressed = false;
            HideArrow();
        }

        public void Shot()
        {
            _pressed = false;
            HideArrow();
        }

        public void SetShotDraggablePosition(Vector3 position)
        {
        }

        public void Press(Vector3 worldPos, Actor pressedActor)
        {
            // An actor not on our team accepts any press, even one with no pressed actor. Our own
            // actor needs the press to land on it, and nothing is armed while disabled.
            _pressed = _enabled && (pressedActor == _actor || !MyInfo.Instance.IsMyTeam(_actor));
        }

        public bool Drag(Vector3 worldPos, Actor pressedActor)
        {
            if (!_pressed)
                return false;

            Vector3 pull = GetPull(worldPos);
            // A pull under the minimum hides the arrow and reports no drag, so moving the finger
            // back toward the actor cancels the aim shown.
            if (pull.magnitude < MinDragDistance)
            {
                HideArrow();
                return false;
            }

            // The pull is already flat, so the actor only turns about the vertical axis.
            _actor.Rotate(Quaternion.LookRotation(pull));

            var arrow = GetArrow();
            if (arrow != null)
            {
                arrow.Active = true;
                arrow.SetPosition(_actor.transform.position);
                arrow.Rotate(pull.normalized);
                arrow.SetDistance(pull.magnitude, MinDragDistance, MaxDragDistance);
            }

            return true;
        }

        public bool Release(Vector3 worldPos, out Vector3 direction, out float speedRate, out Vector3 position)
        {
            Vector3 pull = GetPull(worldPos);
            var arrow = GetArrow();

            direction = pull.normalized;
            // Without an arrow the speed rate is full and the landing point is the world origin.
            speedRate = arrow != null ? arrow.GetSpeedRate() : 1.0f;
            position = arrow != null ? arrow.GetArrivedPosition() : Vector3.zero;

            // The outputs are filled even for a cancelled shot; the return value decides. Example:
            // with a minimum of 1, a release 0.6 units from the actor returns false.
            bool shotable = _pressed && pull.magnitude >= MinDragDistance;
            _pressed = false;
            HideArrow();

            return shotable;
        }

        private Vector3 GetPull(Vector3 worldPos)
        {
            // Actor minus finger points away from the finger, so pulling down-left aims up-right.
            // y is zeroed to keep the aim on the ground plane.
            Vector3 pull = _actor.transform.position - worldPos;
            pull.y = 0;
            return pull;
        }

        private AbstractArrow GetArrow()
        {
            // The arrow is fetched once and kept, so its type is fixed by the move info at the
            // first drag or release.
            if (_arrow == null && _arrowSharer != null)
                _arrow = _arrowSharer.Get(GetArrowType());

            return _arrow;
        }

        private ArrowType GetArrowType()
        {
            // Parabolic movement gets the high-angle arrow, a penetrating sling gets the
            // penetration arrow, and anything else, including no move controller, gets the
            // reflection arrow.
            var moveInfo = _actor.MoveController?.StaticInfo;
            if (moveInfo is ParabolicInfo)
                return ArrowType.HighAngle;

            var slingInfo = moveInfo as SlingInfo;
            if (slingInfo != null && slingInfo.IsPenetrateEnemy)
                return ArrowType.Penetration;

            return ArrowType.Reflection;
        }

        private void HideArrow()
        {
            if (_arrow != null)
                _arrow.Active = false;
        }
    }
}
