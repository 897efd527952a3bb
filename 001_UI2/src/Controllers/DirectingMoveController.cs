using System.Collections.Generic;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Moves the actor along a sequence of legs given by an action, frame by frame. Between legs
    /// the actor rests where the last one left it; the sequence ends after its last leg.
    /// </summary>
    public class DirectingMoveController
    {
        private readonly Actor _owner;
        private List<DirectingMoveState> _states;
        private int _index;

        public DirectingMoveController(Actor owner)
        {
            _owner = owner;
        }

        private bool IsMoving
        {
            get { return _states != null && _index < _states.Count; }
        }

        public void MoveSequence(List<DirectingMoveState> states)
        {
            _states = states;
            _index = 0;
        }

        public void FixedUpdate(int frameCount)
        {
            while (IsMoving)
            {
                var state = _states[_index];
                if (frameCount < state.StartFrame)
                    return;

                if (frameCount < state.EndFrame)
                {
                    float t = (float)(frameCount - state.StartFrame) / (state.EndFrame - state.StartFrame);
                    _owner.transform.position = Vector3.Lerp(state.StartPosition, state.EndPosition, t);
                    return;
                }

                _owner.transform.position = state.EndPosition;
                ++_index;
            }
        }
    }
}
