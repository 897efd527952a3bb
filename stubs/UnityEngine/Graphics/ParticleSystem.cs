// Stand-in for the Unity engine: a particle effect, holding the settings of its modules.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private Color _startColor = Color.white;

        // As in the engine, the module is a handle: what is set on it is set on the system.
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public Color startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value; }
            }
        }
    }
}
