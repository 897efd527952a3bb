// Stand-in for the Unity engine: plays a video clip. Nothing is decoded here: a prepared
// clip plays without frames (texture stays null) and, blank, reaches its end on the next frame
// of its active player. A MonoBehaviour here so that the frame loop runs it.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event ErrorEventHandler errorReceived;
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        public bool playOnAwake { get; set; } = true;
        public VideoSource source { get; set; }
        public bool isLooping { get; set; }
        public bool waitForFirstFrame { get; set; } = true;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public VideoRenderMode renderMode { get; set; }
        public VideoClip clip { get; set; }
        public Texture texture { get { return null; } }

        private bool _isPrepared;
        private bool _isPlaying;

        public void Prepare()
        {
            if (clip == null)
            {
                errorReceived?.Invoke(this, "No video clip to prepare.");
                return;
            }
            _isPrepared = true;
            prepareCompleted?.Invoke(this);
        }

        public void Play()
        {
            if (!_isPrepared)
            {
                Prepare();
            }
            _isPlaying = _isPrepared;
        }

        public void Pause()
        {
            _isPlaying = false;
        }

        public void Stop()
        {
            _isPrepared = false;
            _isPlaying = false;
        }

        /// <summary>
        /// A looping clip goes on from its start after each end.
        /// </summary>
        private void Update()
        {
            if (_isPlaying)
            {
                _isPlaying = isLooping;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
