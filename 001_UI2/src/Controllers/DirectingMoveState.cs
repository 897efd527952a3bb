using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// One leg of a directed move: from StartFrame to EndFrame the actor goes from StartPosition
    /// to EndPosition.
    /// </summary>
    public class DirectingMoveState
    {
        public int StartFrame;
        public int EndFrame;
        public Vector3 StartPosition;
        public Vector3 EndPosition;
    }
}
