using UnityEngine;
using Utility;

namespace Controllers
{
    /// <summary>
    /// Counts the simulation frames that server results are stamped with and ticks the actors on
    /// each one. While coroutines are updated manually, frames advance only through
    /// ManuallyFixedUpdate.
    /// </summary>
    public class FrameController : SingletonMonoBehaviour<FrameController>
    {
        public delegate void OnFixedUpdateFunc(float fixedDeltaTime, int frameCount);
        public event OnFixedUpdateFunc OnFixedUpdate;

        public int FrameCount { get; private set; }

        /// <summary>
        /// Local clock minus server clock, in seconds.
        /// </summary>
        public float ServerUtcDiffSeconds { get; set; }

        public void ClearFixedUpdate()
        {
            OnFixedUpdate = null;
        }

        public void Reset()
        {
            FrameCount = 0;
        }

        public void SpeedUp(float rate)
        {
            Time.timeScale = rate;
        }

        public void ManuallyFixedUpdate()
        {
            Step();
        }

        private void FixedUpdate()
        {
            if (!CoroutineManager.ManuallyUpdate)
                Step();
        }

        private void Step()
        {
            ++FrameCount;
            OnFixedUpdate?.Invoke(Time.fixedDeltaTime, FrameCount);
        }
    }
}
