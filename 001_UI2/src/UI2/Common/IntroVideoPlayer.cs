/*
 * Plays the intro clip from Resources into a RawImage and loops it with a pause between runs. Play
 * loads and prepares the clip, then the prepare callback points the RawImage at the video texture
 * and starts playback. Reaching the end raises OnVideoFinished, and playback restarts after 2 s.
 * Pause sets a flag that PlayVideo checks, so neither a pending prepare nor the delayed restart
 * can start a paused video, and the next Play resumes instead of reloading.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace UI2.Common {
    public class IntroVideoPlayer {
        RawImage _videoImage;
        VideoPlayer _video;
        Texture _videoOriginTexture;


        public Action OnVideoFinished;
        public Action OnVideoStarted;

        bool isPause;

        public IntroVideoPlayer(RawImage image, VideoAudioOutputMode audioMode = VideoAudioOutputMode.Direct) {
            _videoImage = image;
            _video = _videoImage.gameObject.AddComponent<VideoPlayer>();
            _video.playOnAwake = false;
            _video.source = VideoSource.VideoClip;
            _video.isLooping = false;
            _video.waitForFirstFrame = true;
            _video.audioOutputMode = audioMode;
            // In APIOnly mode frames appear only in _video.texture, which is why the prepare
            // callback assigns that texture to the RawImage.
            _video.renderMode = VideoRenderMode.APIOnly;
            _video.errorReceived += OnVideoErrorReceived;
            _video.prepareCompleted += OnVideoPrepareCompleted;
            _video.loopPointReached += OnVideoLoopPointReached;


            // Kept so Stop can put back the image's own texture.
            _videoOriginTexture = image.texture;
        }

        public void Play() {
            if(isPause) {
                isPause = false;
                PlayVideo();
                return;
            }

            OnVideoStarted?.Invoke();
            _video.Stop();
            _video.clip = Resources.Load("Video/Intro") as VideoClip;
            _video.Prepare();
        }

        public void Stop() {
            _video.Stop();
            _videoImage.texture = _videoOriginTexture;
            _videoImage.gameObject.SetActive(false);
        }

        public void Pause() {
            isPause = true;
            _video.Pause();
        }

        void OnVideoErrorReceived(VideoPlayer source, string message) {
            Debug.LogWarning("Video error : " + message);
        }

        void OnVideoPrepareCompleted(VideoPlayer source) {
            _videoImage.texture = _video.texture;
            PlayVideo();
        }

        void OnVideoLoopPointReached(VideoPlayer source) {
            OnVideoFinished?.Invoke();
            // This class is not a MonoBehaviour, so the restart coroutine runs on a BundleManager
            // found in the scene, and one must exist there.
            GameObject.FindObjectOfType<BundleManager>().StartCoroutine( WaitAndStart(2f) );
        }
        System.Collections.IEnumerator WaitAndStart(float time) {
            // Real time, so the 2 s gap ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(time);
            PlayVideo();
            OnVideoStarted?.Invoke();
        }

        
        void PlayVideo() {
            if(isPause) {
                return;
            }
            _video.Play();
        }
    }
}
