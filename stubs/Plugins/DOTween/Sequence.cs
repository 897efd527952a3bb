// Stand-in for DOTween (DG.Tweening): a timeline of tweens and intervals that plays as one tween.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _items = new List<KeyValuePair<float, Tween>>();
        private float _duration;
        private float _lastStart;

        internal override float Duration
        {
            get { return _duration; }
        }

        public Sequence Append(Tween tween)
        {
            _lastStart = _duration;
            return Add(_duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Add(_lastStart, tween);
        }

        public Sequence AppendInterval(float interval)
        {
            _lastStart = _duration;
            _duration += interval;
            return this;
        }

        private Sequence Add(float start, Tween tween)
        {
            tween.IsNested = true;
            _items.Add(new KeyValuePair<float, Tween>(start, tween));
            float end = start + tween.Delay + tween.Duration;
            if (end > _duration)
            {
                _duration = end;
            }

            return this;
        }

        /// <summary>
        /// At its end every tween is taken to its own end, whatever the rounding of the times.
        /// </summary>
        protected override void Apply(float position)
        {
            bool atEnd = position >= _duration;
            foreach (var item in _items)
            {
                float local = atEnd ? item.Value.Duration : position - item.Key - item.Value.Delay;
                if (local >= 0f && !item.Value.IsKilled)
                {
                    item.Value.GotoPosition(local);
                }
            }
        }
    }
}
