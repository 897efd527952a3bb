/*
 * Event payload carrying the new angle of the shot drag UI.
 */
namespace Events
{
    public class OnChangeShotDragUIAngle : EventParamType
    {
        public float Angle;

        public OnChangeShotDragUIAngle(float angle)
        {
            Angle = angle;
        }
    }
}
