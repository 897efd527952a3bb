// Stand-in for DOTween (DG.Tweening.Core): a tweener that moves a value of type T from the value it
// reads when it starts to its end value, along its ease.
using System;

namespace DG.Tweening.Core
{
    public class TweenerCore<T> : Tweener
    {
        private readonly Func<T> _getter;
        private readonly Action<T> _setter;
        private readonly T _endValue;
        private readonly float _duration;
        private readonly Func<T, T, float, T> _evaluate;
        private T _startValue;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> evaluate)
        {
            Target = target;
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _duration = duration;
            _evaluate = evaluate;
        }

        internal override float Duration
        {
            get { return _duration; }
        }

        protected override void OnStarting()
        {
            _startValue = _getter();
        }

        protected override void Apply(float position)
        {
            float t = _duration > 0f ? position / _duration : 1f;
            _setter(_evaluate(_startValue, _endValue, EaseFunctions.Evaluate(Ease, t)));
        }
    }
}
