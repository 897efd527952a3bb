using System;
using Common.Types;
using UnityEngine;
using UnityEngine.Audio;
using Utility;

/// <summary>
/// The player's settings, kept in prefs: volumes, input type and graphic quality. A language,
/// voice language or graphic change is saved at once and only marked as requested; it takes
/// effect on the next start.
/// </summary>
public class UserConfig : MonoBehaviour
{
    private const string BgmVolumeKey = "BgmVolume";
    private const string SfxVolumeKey = "SfxVolume";
    private const string InputTypeKey = "InputType";
    private const string GraphicKey = "Graphic";
    private const string LetsGoCapsulemonPlayedKey = "LetsGoCapsulemonPlayed";

    [SerializeField]
    private AudioMixer _audioMixer;

    private int _nativeWidth;

    public static bool ChangeLanguageRequested;
    public static bool ChangeSoundLanguageRequested;
    public static bool ChangeGraphicRequested;

    public static bool LetsGoCapsulemonPlayed
    {
        get { return PlayerPrefsManager.Instance.Get(LetsGoCapsulemonPlayedKey, false); }
        set { PlayerPrefsManager.Instance.Set(LetsGoCapsulemonPlayedKey, value); }
    }

    public static int Graphic
    {
        get { return PlayerPrefsManager.Instance.Get(GraphicKey, (int)GraphicOption.High); }
    }

    public float BgmVolume
    {
        get { return PlayerPrefsManager.Instance.Get(BgmVolumeKey, 1f); }
        set
        {
            PlayerPrefsManager.Instance.Set(BgmVolumeKey, value);
            ApplyAudio();
        }
    }

    public float SfxVolume
    {
        get { return PlayerPrefsManager.Instance.Get(SfxVolumeKey, 1f); }
        set
        {
            PlayerPrefsManager.Instance.Set(SfxVolumeKey, value);
            ApplyAudio();
        }
    }

    public InputType InputType
    {
        get { return PlayerPrefsManager.Instance.Get(InputTypeKey, InputType.Old); }
        set { PlayerPrefsManager.Instance.Set(InputTypeKey, value); }
    }

    /// <summary>
    /// The screen's width now over its width at start.
    /// </summary>
    public float ResolutionRatio
    {
        get { return (float)Screen.width / _nativeWidth; }
    }

    private void Awake()
    {
        _nativeWidth = Screen.width;
    }

    /// <summary>
    /// Sets the mixer's volumes in decibels; volume 0 is -80 dB, silence.
    /// </summary>
    public void ApplyAudio()
    {
        if (_audioMixer == null)
        {
            return;
        }

        _audioMixer.SetFloat(BgmVolumeKey, ToDecibel(BgmVolume));
        _audioMixer.SetFloat(SfxVolumeKey, ToDecibel(SfxVolume));
    }

    private static float ToDecibel(float volume)
    {
        return volume <= 0f ? -80f : Mathf.Max(-80f, 20f * (float)Math.Log10(volume));
    }
}
