// Stand-in for the Unity engine: an audio mixer whose exposed parameters hold the values set on
// them. Nothing is mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return _parameters.TryGetValue(name, out value);
        }
    }
}
