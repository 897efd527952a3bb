// Stand-in for the Unity engine: a curve through keys, evaluated as cubic Hermite segments
// with flat tangents at the keys and clamped to the first and last key outside them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationCurve
    {
        private List<Keyframe> _keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            _keys = new List<Keyframe>(keys);
            _keys.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys
        {
            get { return _keys.ToArray(); }
            set
            {
                _keys = new List<Keyframe>(value);
                _keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return _keys.Count; } }

        public Keyframe this[int index] { get { return _keys[index]; } }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        // Returns the index of the new key, or -1 when a key already stands at its time.
        public int AddKey(Keyframe key)
        {
            int index = 0;
            while (index < _keys.Count && _keys[index].time < key.time)
            {
                ++index;
            }
            if (index < _keys.Count && _keys[index].time == key.time)
            {
                return -1;
            }
            _keys.Insert(index, key);
            return index;
        }

        public float Evaluate(float time)
        {
            if (_keys.Count == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            Keyframe last = _keys[_keys.Count - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (_keys[i].time < time)
            {
                ++i;
            }
            Keyframe k0 = _keys[i - 1];
            Keyframe k1 = _keys[i];
            float s = (time - k0.time) / (k1.time - k0.time);
            float s2 = s * s;
            float s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (-2f * s3 + 3f * s2) * k1.value;
        }
    }
}
