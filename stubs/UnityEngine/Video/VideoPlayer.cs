// Stand-in for the Unity engine: plays a video clip. Nothing is decoded here: a prepared
// clip plays without frames (texture stays null) and never reaches its end.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        public event ErrorEventHandler errorReceived;
        public event EventHandler prepareCompleted;
#pragma warning disable CS0067
        public event EventHandler loopPointReached;
#pragma warning restore CS0067

        public bool playOnAwake { get; set; } = true;
        public VideoSource source { get; set; }
        public bool isLooping { get; set; }
        public bool waitForFirstFrame { get; set; } = true;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public VideoRenderMode renderMode { get; set; }
        public VideoClip clip { get; set; }
        public Texture texture { get { return null; } }

        private bool _isPrepared;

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
        }

        public void Pause()
        {
        }

        public void Stop()
        {
            _isPrepared = false;
        }
    }
}
