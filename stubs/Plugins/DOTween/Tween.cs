// Stand-in for DOTween (DG.Tweening): the base of tweens and sequences, stepped by DOTween's runner.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object Target;
        internal float Delay;
        internal Ease Ease = Ease.OutQuad;
        internal TweenCallback OnStartCallback;
        internal TweenCallback OnUpdateCallback;
        internal TweenCallback OnCompleteCallback;
        internal bool IsNested;
        internal bool IsPlaying = true;
        internal bool IsKilled;
        internal bool IsComplete;

        private bool _isStarted;
        private float _delayElapsed;
        private float _position;

        internal abstract float Duration { get; }

        /// <summary>
        /// Moves the tween to a position within its duration (delay left out).
        /// </summary>
        protected abstract void Apply(float position);

        /// <summary>
        /// Advances a tween that runs by itself, its delay first.
        /// </summary>
        internal void Step(float deltaTime)
        {
            if (_delayElapsed < Delay)
            {
                _delayElapsed += deltaTime;
                if (_delayElapsed < Delay)
                {
                    return;
                }

                deltaTime = _delayElapsed - Delay;
            }

            GotoPosition(_position + deltaTime);
        }

        /// <summary>
        /// Moves the tween to a position, firing OnStart the first time, then OnUpdate, then
        /// OnComplete when the position reaches the end.
        /// </summary>
        internal void GotoPosition(float position)
        {
            if (IsComplete)
            {
                return;
            }

            if (!_isStarted)
            {
                _isStarted = true;
                OnStarting();
                OnStartCallback?.Invoke();
            }

            _position = position < Duration ? position : Duration;
            Apply(_position);
            OnUpdateCallback?.Invoke();

            if (_position >= Duration)
            {
                IsComplete = true;
                OnCompleteCallback?.Invoke();
            }
        }

        /// <summary>
        /// Called once, when the tween first moves: a tweener reads its start value here.
        /// </summary>
        protected virtual void OnStarting()
        {
        }

        public void Kill(bool complete = false)
        {
            if (IsKilled)
            {
                return;
            }

            if (complete)
            {
                GotoPosition(Duration);
            }

            IsKilled = true;
        }
    }
}
