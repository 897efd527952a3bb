/*
 * Event payload for hiding the shot drag UI; by default the hide is not forced and the particle
 * action plays.
 */
namespace Events
{
    public class OnHideShotDragUIParam : EventParamType
    {
        public bool IsForceHide;
        public bool PlayParticleAction;

        public OnHideShotDragUIParam(bool isForceHide = false, bool playParticleAction = true)
        {
            IsForceHide = isForceHide;
            PlayParticleAction = playParticleAction;
        }
    }
}
