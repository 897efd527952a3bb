/*
 * Input controller contract that takes press, drag and release positions in world space. Release
 * hands back the shot's direction, speed rate and position through out parameters.
 */
using UnityEngine;

namespace Controllers
{
    internal interface IInputController
    {
        void Init();
        void SetArrowSharer(Pool.ArrowSharer sharer);
        void Enable();
        void Disable();
        void Shot();
        void SetShotDraggablePosition(Vector3 position);
        void Press(Vector3 worldPos, Actor pressedActor);
        bool Drag(Vector3 worldPos, Actor pressedActor);
        bool Release(Vector3 worldPos, out Vector3 direction, out float speedRate, out Vector3 position);
    }
}
