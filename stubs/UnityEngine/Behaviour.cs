// Stand-in for the Unity engine.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool _enabled = true;

        /// <summary>
        /// On an active object, turning it on or off runs OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject.activeInHierarchy; }
        }
    }
}
