// Stand-in for the Unity engine: waits in unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _until;

        public WaitForSecondsRealtime(float time)
        {
            _until = Time.unscaledTime + time;
        }

        public override bool keepWaiting
        {
            get { return Time.unscaledTime < _until; }
        }
    }
}
