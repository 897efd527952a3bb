/*
 * Drives the bundle download screen. Awake resets the progress bar and wraps two video images: one
 * player sends audio straight out, and the background one is muted. Start hands the public start
 * and finish callbacks to the audible player and routes clicks on the video image to
 * OnVideoSkipClicked. A caller can show the download size prompt with ShowAdditionalMessage and
 * wait on WaitForConfirm, which then calls ShowVideo. While downloading, it feeds progress through
 * SetProgressInfo.
 */
using System;
using System.Collections;
using Common.Locale;
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

public class BundleUpdate : MonoBehaviour
{
    [SerializeField]
    private Text _additionalDescriptionOfTop;

    [SerializeField]
    private Text _additionalDescriptionOfCenter;

    [SerializeField]
    private Text _additionalDescriptionOfBottom;

    [SerializeField]
    private Text _checkVersionText;

    [SerializeField]
    private GameObject _additionalMessage;

    [SerializeField]
    private Button _button;

    [SerializeField]
    private Text _buttonLabel;

    [SerializeField]
    private string _videoUrl;

    [SerializeField]
    private Image _progressBar;

    [SerializeField]
    private GameObject _progressBarBG;

    [SerializeField]
    private Text _downloadRate;

    [SerializeField]
    private RawImage _videoImage;

    [SerializeField]
    private RawImage _videoBackground;

    [SerializeField]
    private GameObject _introPage;

    [SerializeField]
    private Text _updateComplet;

    private IntroVideoPlayer _videoPlayer;
    private IntroVideoPlayer _videoBackgroundPlayer;
    /// <summary>
    /// Set by OnButtonClicked and polled every frame by WaitForConfirm; it is reset to false each
    /// time a wait begins.
    /// </summary>
    private bool _buttonClicked;
    public Action OnVideoStarted;
    public Action OnVideoFinished;
    public Action OnVideoSkipClicked;

    private void Awake()
    {
        // A value of 0 also deactivates the bar background inside SetProgressValue, so the bar
        // starts hidden until the first nonzero progress.
        SetProgressValue(0);
        _progressBarBG.SetActive(false);
        _button.gameObject.SetActive(false);
        _videoPlayer = new IntroVideoPlayer(_videoImage, UnityEngine.Video.VideoAudioOutputMode.Direct);
        _videoBackgroundPlayer = new IntroVideoPlayer(_videoBackground, UnityEngine.Video.VideoAudioOutputMode.None);
    }

    private void Start()
    {
        // These delegates are copied as they stand when Start runs, so assigning OnVideoStarted or
        // OnVideoFinished later does not reach the player.
        _videoPlayer.OnVideoStarted = OnVideoStarted;
        _videoPlayer.OnVideoFinished = OnVideoFinished;
        
        // The video image object needs a Button component, and the null check lets the skip click
        // do nothing when no handler is set.
        _videoImage.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (OnVideoSkipClicked == null)
                return;

            OnVideoSkipClicked();
        });
    }

    /// <summary>
    /// topDesc and bottomDesc are locale keys, and the size is shown with one decimal, e.g. 12.345
    /// becomes "12.3 MB". Only the audible player is paused; the muted background player keeps
    /// running.
    /// </summary>
    public void ShowAdditionalMessage(string topDesc, string bottomDesc, float sizeMB, bool pauseVideo)
    {
        _checkVersionText.gameObject.SetActive(false);
        _additionalMessage.SetActive(true);
        _additionalDescriptionOfTop.text = GetLocale(topDesc);
        _additionalDescriptionOfCenter.text = string.Format("{0:0.0} MB", sizeMB);
        _additionalDescriptionOfBottom.text = GetLocale(bottomDesc);

        if (pauseVideo)
        {
            _videoPlayer.Pause();
        }
    }

    public void HideAdditionalMessage()
    {
        _additionalMessage.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Coroutine that shows the confirm button with a localized label and yields each frame until
    /// OnButtonClicked runs. It then waits 0.3 seconds and starts the video without hiding the
    /// version text or the rate text.
    /// </summary>
    public IEnumerator WaitForConfirm(string buttonLabel)
    {
        _buttonClicked = false;
        _button.gameObject.SetActive(true);
        _buttonLabel.text = GetLocale(buttonLabel);

        while (false == _buttonClicked)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);
        ShowVideo(false);
    }

    /// <summary>
    /// Pass true when the download has already ended, so the version check text and percentage are
    /// hidden. With false, both stay visible for SetProgressInfo to keep updating.
    /// </summary>
    public void ShowVideo(bool alreadyEndDownload)
    {
        if(alreadyEndDownload)
        {
            _checkVersionText.gameObject.SetActive(false);
            _downloadRate.gameObject.SetActive(false);
        }
        // 다시 시작 버튼을 숨겨주고
        _button.gameObject.SetActive(false);

        // 비디오화면을 보여준다.
        _introPage.SetActive(true);

        // 비디오를 제생한다.
        _videoPlayer.Play();
        _videoBackgroundPlayer.Play();
    }

    public void SetProgressInfo(Bundle.BundleUpdateProgressInfo progressInfo)
    {
        // Progress is the finished files' size plus the bytes received of the file in flight, with
        // a missing part counted as 0. For example, 40 MB completed plus 10 MB received out of 100
        // MB gives 0.5, shown as "50%".
        long total = progressInfo.Total.Size;
        long bytes = progressInfo.Completed?.Size ?? 0;
        bytes += progressInfo.Current?.ReceivedSize ?? 0;

        var progressValue = (float)bytes / total;
        SetProgressValue(progressValue);
        _downloadRate.text = string.Format(string.Format("{0}", progressValue.ToString("0%")));
        // When the download is complete, the complete text replaces the percentage, which is
        // cleared.
        if(progressValue >= 1.0f)
        {
            _updateComplet.text = GetLocale("UI.Lobby.Downloading.complete");
            _downloadRate.text = string.Empty;
        }
    }

    /// <summary>
    /// fillAmount is read as a 0 to 1 fraction, and the bar background is shown only while the
    /// value is nonzero.
    /// </summary>
    private void SetProgressValue(float value)
    {
        _progressBar.fillAmount = value;
        _progressBarBG.SetActive(value != 0);
    }

    /// <summary>
    /// WaitForConfirm only finishes after this is called, and nothing in this class calls it.
    /// </summary>
    public void OnButtonClicked()
    {
        _buttonClicked = true;
    }

    private string GetLocale(string localeKey)
    {
        // Localized strings may hold a literal backslash followed by n, which is turned into the
        // platform newline here.
        string text = LocaleManager.Instance.Get(new LocaleType(localeKey));
        text = text.Replace("\\n", Environment.NewLine);
        return text;
    }
}
