/*
 * Holds one shake instance and ends it once: Release fades it out over the stored time, or at once
 * when doFadeOut is false. It then clears the reference, so later calls do nothing.
 */
namespace Shake
{
    public class ShakeHolder
    {
        public ShakeInstance ShakeInstance { get; private set; }
        private readonly float FadeOutTime;
        
        public ShakeHolder(ShakeInstance shakeInstance, float fadeOutTime)
        {
            ShakeInstance = shakeInstance;
            FadeOutTime = fadeOutTime;
        }

        public void Release(bool doFadeOut = true)
        {
            if (ShakeInstance == null) return;
            // An already inactive shake is just dropped, with no fade-out call.
            if (ShakeInstance.CurrentState == ShakeState.Inactive)
            {
                ShakeInstance = null;
                return;
            }
            if (doFadeOut)
            {
                ShakeInstance.StartFadeOut(FadeOutTime);
            }
            else
            {
                ShakeInstance.StartFadeOut(0);
            }
            ShakeInstance = null;
        }
    }
}
