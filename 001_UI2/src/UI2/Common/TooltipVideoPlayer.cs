/*
 * Drives a VideoPlayer that renders through the API only. Frames therefore reach the RawImage by
 * handing it the player's texture once Prepare completes. Play stops any current clip and starts
 * loading the next one, and Stop restores the texture the image had at construction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace UI2.Common
{
    /// <summary>
    /// Not a MonoBehaviour. Plays a tooltip's explanation video, looping, on the image's object;
    /// Stop hides the image and puts its texture back.
    /// </summary>
    public class TooltipVideoPlayer
    {
        private RawImage _videoImage;
        private VideoPlayer _video;
        private Texture _videoOriginTexture;

        public TooltipVideoPlayer(RawImage image)
        {
            _videoImage = image;
            // Each new instance adds another VideoPlayer to the image's object.
            _video = _videoImage.gameObject.AddComponent<VideoPlayer>();
            _video.playOnAwake = false;
            _video.source = VideoSource.VideoClip;
            _video.isLooping = true;
            _video.audioOutputMode = VideoAudioOutputMode.None;
            _video.renderMode = VideoRenderMode.APIOnly;
            _video.errorReceived += OnVideoErrorReceived;
            _video.prepareCompleted += OnVideoPrepareCompleted;

            // Captured once, so Stop always restores the texture from construction time.
            _videoOriginTexture = image.texture;
        }

        public void Play(string path)
        {
            _video.Stop();
            // A null or empty path hides the image instead of playing anything.
            if (string.IsNullOrEmpty(path))
            {
                _videoImage.gameObject.SetActive(false);
                return;
            }

            _videoImage.gameObject.SetActive(true);
            // Loaded from Resources. A path that is not a VideoClip gives a null clip.
            _video.clip = Resources.Load(path) as VideoClip;
            _video.Prepare();
        }

        public void Stop()
        {
            _video.Stop();
            _videoImage.texture = _videoOriginTexture;
            _videoImage.gameObject.SetActive(false);
        }

        private void OnVideoErrorReceived(VideoPlayer source, string message)
        {
            Debug.LogWarning("Video error : " + message);
        }

        private void OnVideoPrepareCompleted(VideoPlayer source)
        {
            // Playback starts only after preparation; until then the image keeps its previous
            // texture.
            _videoImage.texture = _video.texture;
            _video.Play();
        }
    }
}
