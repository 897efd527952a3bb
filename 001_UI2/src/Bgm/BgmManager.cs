using Utility;

namespace Bgm
{
    /// <summary>
    /// Plays one background track at a time, by its bundle path. The stand-in's clips have no
    /// length, so a sequence moves straight on to its last track.
    /// </summary>
    public class BgmManager : SingletonMonoBehaviour<BgmManager>
    {
        public string CurrentPath { get; private set; }
        public bool IsMuted { get; private set; }

        public void Play(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            CurrentPath = path;
        }

        public void PlaySequence(params string[] paths)
        {
            foreach (var path in paths)
                Play(path);
        }

        public void StopAll()
        {
            CurrentPath = null;
        }

        public void Mute()
        {
            IsMuted = true;
        }

        public void Unmute()
        {
            IsMuted = false;
        }
    }
}
