using UnityEngine;

namespace Shake
{
    /// <summary>
    /// One shake's offset over time. A sustained shake holds its strength until StartFadeOut; a
    /// one-shot shake starts fading out at once. Fade time 0 ends the shake on the next update.
    /// </summary>
    public class ShakeInstance
    {
        public float Magnitude;
        public float Roughness;

        private float _fade;
        private float _fadeOutTime;
        private bool _fadingOut;
        private float _tick;

        public ShakeInstance(float magnitude, float roughness, bool sustain, float fadeOutTime)
        {
            Magnitude = magnitude;
            Roughness = roughness;
            _fade = 1f;

            if (!sustain)
                StartFadeOut(fadeOutTime);
        }

        public ShakeState CurrentState
        {
            get
            {
                if (_fade <= 0f)
                    return ShakeState.Inactive;

                return _fadingOut ? ShakeState.FadingOut : ShakeState.Sustained;
            }
        }

        public void StartFadeOut(float fadeOutTime)
        {
            _fadingOut = true;
            _fadeOutTime = fadeOutTime;
        }

        public Vector3 UpdateShake(float deltaTime)
        {
            if (_fadingOut)
                _fade = _fadeOutTime > 0f ? _fade - deltaTime / _fadeOutTime : 0f;

            if (_fade <= 0f)
            {
                _fade = 0f;
                return Vector3.zero;
            }

            _tick += deltaTime * Roughness;
            var offset = new Vector3(Mathf.Sin(_tick * 2.3f), Mathf.Sin(_tick * 3.1f + 1f), Mathf.Sin(_tick * 1.7f + 2f));
            return offset * Magnitude * _fade;
        }
    }
}
