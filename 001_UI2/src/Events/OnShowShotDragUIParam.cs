/*
 * Event payload for showing the shot drag UI, with Vector3 positions for the hand and the message
 * and a flag that forces the message to show.
 */
using UnityEngine;

namespace Events
{
    public class OnShowShotDragUIParam : EventParamType
    {
        public Vector3 HandPosition;
        public Vector3 MessagePosition;
        public bool IsForceMessage;

        public OnShowShotDragUIParam(Vector3 handPosition, Vector3 messagePosition, bool isForceMessage)
        {
            HandPosition = handPosition;
            MessagePosition = messagePosition;
            IsForceMessage = isForceMessage;
        }
    }
}
