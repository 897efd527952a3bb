/*
 * Drives a settings popup that the Instance getter builds from a bundled prefab on first access
 * and wires once in OnInit. OnInit fills the dropdowns from saved preferences and
 * LocaleManager.SupportedLanguages and binds the controls. It also sets the push and rename
 * buttons. OnShow refreshes volumes, graphic toggles, account id, link state and version on each
 * opening. Language, sound language and graphic changes go through a MessageBox confirmation. They
 * only record the choice in PlayerPrefs and a static UserConfig flag, which later popups read to
 * lock the language dropdowns. Closing destroys the object, so the next Instance access builds and
 * initializes a fresh one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Locale;
using Common.StaticInfo;
using Common.StaticData;
using DynamicInfo;
using UI2.Common;
using UI2.Lobby;
using Events;
using Social;
using Notification;
using Utility;
using Types;

public class OptionPopup : PopupController
{
    #region Fields
    [SerializeField]
    private Button _closeButton;
    [SerializeField]
    private Button _blankButton;
    [SerializeField]
    private Slider _BGMSlider;
    [SerializeField]
    private Text _BGMValue;
    [SerializeField]
    private Slider _SfxSlider;
    [SerializeField]
    private Text _SfxValue;

    [SerializeField]
    private Button _googlePlayButton;

    [SerializeField]
    private Dropdown _language;
    [SerializeField]
    private Dropdown _soundLanguage;
    [SerializeField]
    private DescDropdown _inputType;

    [SerializeField]
    private Toggle _graphicLow;
    [SerializeField]
    private Toggle _graphicMiddle;
    [SerializeField]
    private Toggle _graphicHigh;

    [SerializeField]
    private Text _oidField;
    [SerializeField]
    private Button _termsViewButton;
    [SerializeField]
    private Button _policyViewButton;
    [SerializeField]
    private Button _customerServiceViewButton;

    [SerializeField]
    private Text _clientVersionText;

    [SerializeField]
    private Button _pushOnButton;
    [SerializeField]
    private Button _pushOffButton;
    [SerializeField]
    private Button _nightPushOnButton;
    [SerializeField]
    private Button _nightPushOffButton;

    [SerializeField]
    private Button _renameButton;
    [SerializeField]
    private GameObject _renameButtonOff;

    List<string> _langaugeOptions;
    List<string> _soundLanguageOptions;
    /// <summary>
    /// Index into SupportedLanguages of the saved interface language; stays 0 when nothing is
    /// saved.
    /// </summary>
    int _selectLangauge;
    /// <summary>
    /// Index of the saved sound language, capped to the two sound options in OnInit.
    /// </summary>
    int _selectSoundLanguage;
    /// <summary>
    /// Copy of UserConfig.Graphic taken in OnShow to set the three toggles.
    /// </summary>
    int _selectGraphic;
    /// <summary>
    /// Once OnClose destroys the popup, Unity's overloaded null check makes this field read as
    /// null, so Instance rebuilds the popup on the next access.
    /// </summary>
    private static OptionPopup _instance;

    /// <summary>
    /// PlayerPrefs keys for the saved languages, read in OnInit and written by the Request methods.
    /// </summary>
    private const string LanguageStr = "Language";
    private const string SoundLanguageStr = "SoundLanguage";
    #endregion

    #region Properties
    public static OptionPopup Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = Instantiate(BundleManager.Load<GameObject>("ui2/battle:OptionPopup"));
                Canvas canvas = go.GetComponent<Canvas>();
                canvas.worldCamera = Camera.main;
                _instance = go.GetComponent<OptionPopup>();
                // OnInit is called only here, once per created instance, so listeners are bound
                // once per set of controls.
                _instance.OnInit();
            }
            return _instance;
        }
    }
    #endregion

    #region Unity event methods
    /// <summary>
    /// Listeners are bound before the dropdown values below are assigned, so those assignments fire
    /// the change handlers; each handler returns early because the assigned index equals the stored
    /// selection.
    /// </summary>
    private void OnInit()
    {
        // Registration lets the [Event] method OnLinkSocial receive link events; OnDestroy undoes
        // it.
        SingletonMonoBehaviour<EventSystem>.Instance.Register(this);

        _closeButton.onClick.AddListener(() => OnClose());
        _blankButton.onClick.AddListener(() => OnClose());

        _BGMSlider.onValueChanged.AddListener(value => OnSetBGM(value));
        _SfxSlider.onValueChanged.AddListener(value => OnSetSfx(value));

        _googlePlayButton.onClick.AddListener(() => OnGooglePlayButtonClick());

        _language.onValueChanged.AddListener((value) => OnChangeLanguage(value));
        _soundLanguage.onValueChanged.AddListener((value) => OnChangeSoundLanguage(value));
        _inputType.onValueChanged.AddListener((value) => OnChangeInputType(value));

        // The toggle's bool is ignored: a change on a toggle, on or off, passes that toggle's own
        // option to OnChangeGraphic, whose equality guard drops calls for the current setting.
        _graphicLow.onValueChanged.AddListener((a) => OnChangeGraphic((int)GraphicOption.Low));
        _graphicMiddle.onValueChanged.AddListener((a) => OnChangeGraphic((int)GraphicOption.Middle));
        _graphicHigh.onValueChanged.AddListener((a) => OnChangeGraphic((int)GraphicOption.High));

        // Without a saved language _selectLangauge keeps 0, the first supported language. The
        // default passed to Get is not reached because Contains is checked first. LocaleToIndex
        // throws if the saved language is not in SupportedLanguages.
        if (PlayerPrefsManager.Instance.Contains(LanguageStr))
        {
            var language = PlayerPrefsManager.Instance.Get(LanguageStr, SystemLanguage.Afrikaans);
            _selectLangauge = LocaleToIndex(language);
        }

        if (PlayerPrefsManager.Instance.Contains(SoundLanguageStr))
        {
            var language = PlayerPrefsManager.Instance.Get(SoundLanguageStr, SystemLanguage.Afrikaans);
            _selectSoundLanguage = LocaleToIndex(language);
        }
        else
        {
            // With no saved sound language it follows the interface language, unless a language
            // change is already pending this session, in which case it stays 0.
            if (!UserConfig.ChangeLanguageRequested)
            {
                _selectSoundLanguage = _selectLangauge;
            }
        }

        _langaugeOptions = new List<string>();
        foreach (var item in LocaleManager.Instance.SupportedLanguages)
        {
            // Keys are built from each language name, e.g. UI.SettingWindow.Locale.English, so
            // label order matches SupportedLanguages and a dropdown index maps back through
            // IndexToLocale.
            _langaugeOptions.Add(Localizing.Instance.GetValue("UI.SettingWindow.Locale." + item));
        }
        _language.ClearOptions();
        _language.AddOptions(_langaugeOptions);
        _language.value = _selectLangauge;

        _soundLanguageOptions = new List<string>();
        // Only two sound options are listed, yet RequestChangeSoundLanguage still converts the
        // index with IndexToLocale, storing whatever SupportedLanguages holds at index 0 or 1.
        _soundLanguageOptions.Add(Localizing.Instance.GetValue("UI.SettingWindow.Locale.Korean"));
        _soundLanguageOptions.Add(Localizing.Instance.GetValue("UI.SettingWindow.Locale.English"));
        _soundLanguage.ClearOptions();
        _soundLanguage.AddOptions(_soundLanguageOptions);
        // Caps the index to the last sound option: a saved index of 3 becomes 1.
        _selectSoundLanguage = Mathf.Min(_selectSoundLanguage, _soundLanguageOptions.Count - 1);
        _soundLanguage.value = _selectSoundLanguage;

        List<string> inputTypeOptions = new List<string>();
        inputTypeOptions.Add(Localizing.Instance.GetValue("UI.SettingWindow.InputType.TypeA"));
        inputTypeOptions.Add(Localizing.Instance.GetValue("UI.SettingWindow.InputType.TypeB"));
        List<string> inputTypeDescOptions = new List<string>();
        inputTypeDescOptions.Add(Localizing.Instance.GetValue("UI.SettingWindow.InputType.TypeA.Desc"));
        inputTypeDescOptions.Add(Localizing.Instance.GetValue("UI.SettingWindow.InputType.TypeB.Desc"));
        _inputType.ClearOptions();
        _inputType.AddOptions(inputTypeOptions);
        _inputType.OnSetDesc(inputTypeDescOptions);
        // The dropdown index is used directly as the InputType enum value, so option order must
        // follow the enum.
        _inputType.value = (int)GameManager.Instance.UserConfig.InputType;

        // These static flags outlive the popup, so after a confirmed change a rebuilt popup keeps
        // the dropdown locked.
        if (UserConfig.ChangeLanguageRequested)
        {
            _language.interactable = false;
        }

        if (UserConfig.ChangeSoundLanguageRequested)
        {
            _soundLanguage.interactable = false;
        }

        if (UserConfig.ChangeGraphicRequested)
        {
        }

        _policyViewButton.onClick.AddListener(() => PolicyView());
        _termsViewButton.onClick.AddListener(() => TermsView());
        _customerServiceViewButton.onClick.AddListener(() => CustomerServiceView());

        // Reloads the stored notification flags first; in each on/off pair exactly one button is
        // visible and it shows the current state.
        Manager.UpdateOptionFromPrefs();
        _pushOnButton.gameObject.SetActive(Manager.IsUseNotification);
        _pushOffButton.gameObject.SetActive(!Manager.IsUseNotification);
        Notifier.UpdateOptionFromPrefs();
        _nightPushOnButton.gameObject.SetActive(Notifier.IsUseNightNotification);
        _nightPushOffButton.gameObject.SetActive(!Notifier.IsUseNightNotification);

        // The visible On button means notifications are enabled; pressing it disables them, saves
        // false, cancels everything Manager has scheduled and also switches night notifications
        // off.
        _pushOnButton.onClick.AddListener(() =>
        {
            _pushOnButton.gameObject.SetActive(false);
            _pushOffButton.gameObject.SetActive(true);
            Manager.IsUseNotification = false;
            PlayerPrefsManager.Instance.Set<bool>("IsUseNotification", false);
            Manager.CancelAll();
            OnSetNightPush(false);
        }
        );
        // Turning notifications back on leaves the night setting as it is.
        _pushOffButton.onClick.AddListener(() =>
        {
            _pushOnButton.gameObject.SetActive(true);
            _pushOffButton.gameObject.SetActive(false);
            Manager.IsUseNotification = true;
            PlayerPrefsManager.Instance.Set<bool>("IsUseNotification", true);
        }
        );

        // The visible night button names the current state; pressing it flips the state through
        // OnSetNightPush.
        _nightPushOnButton.onClick.AddListener(() =>
        {
            OnSetNightPush(false);
        }
        );
        _nightPushOffButton.onClick.AddListener(() =>
        {
            OnSetNightPush(true);
        }
        );

        // Rename is offered only while the nickname starts with "Summoner"; the optional
        // _renameButtonOff object is shown in the opposite case.
        _renameButton.gameObject.SetActive(MyInfo.Instance.Playerinfo.Nickname.StartsWith("Summoner"));
        _renameButton.onClick.AddListener(() =>
        {
            RenameMessgeBox.Instance.OnShow();
        }
        );

        if (_renameButtonOff != null)
        {
            _renameButtonOff.SetActive(!_renameButton.gameObject.activeSelf);
        }
    }
    #endregion

    #region Private method
    /// <summary>
    /// Keeps the night button pair, Notifier's flag and the saved preference in step.
    /// </summary>
    private void OnSetNightPush(bool isOn)
    {
        _nightPushOnButton.gameObject.SetActive(isOn);
        _nightPushOffButton.gameObject.SetActive(!isOn);
        Notifier.IsUseNightNotification = isOn;
        PlayerPrefsManager.Instance.Set<bool>("IsUseNightNotification", isOn);
    }

    public void OnDestroy()
    {
        SingletonMonoBehaviour<EventSystem>.Instance.Unregister(this);

    }

    /// <summary>
    /// Destroying the object also triggers OnDestroy; the back-button handler added in OnShow is
    /// removed at the same time.
    /// </summary>
    private void OnClose()
    {
        Destroy(gameObject);
        GameManager.Instance.BackButtonController.OnRemoveBack(OnClose);
    }

    /// <summary>
    /// Refreshes the values that can change between openings; reach it through Instance so that
    /// OnInit has already run.
    /// </summary>
    public void OnShow()
    {
        bool isLogIn = true;
        gameObject.SetActive(true);
        GameManager.Instance.BackButtonController.OnAddBack(OnClose);

        var bgmVolume = GameManager.Instance.UserConfig.BgmVolume;
        var sfxVolume = GameManager.Instance.UserConfig.SfxVolume;

        _selectGraphic = UserConfig.Graphic;

        _BGMSlider.value = bgmVolume;
        // Volume is shown in percent rounded up: 0.333 gives 33.3 and is shown as 34. The label is
        // set here too because assigning an unchanged slider value does not fire onValueChanged.
        _BGMValue.text = Mathf.Ceil(bgmVolume * 100.0f).ToString();
        _SfxSlider.value = sfxVolume;
        _SfxValue.text = Mathf.Ceil(sfxVolume * 100.0f).ToString();

        // Setting isOn fires OnChangeGraphic; the toggle equal to the current Graphic returns at
        // its guard.
        _graphicLow.isOn = _selectGraphic == (int)GraphicOption.Low;
        _graphicMiddle.isOn = _selectGraphic == (int)GraphicOption.Middle;
        _graphicHigh.isOn = _selectGraphic == (int)GraphicOption.High;

        _oidField.text = NumberObfuscator.Obfuscate((UInt64)MyInfo.Instance.Pid);

        // With isLogIn fixed at true this just tests whether the GooglePlay key is stored; the
        // link display is refreshed only while the button is active.
        if (_googlePlayButton.gameObject.activeSelf)
        {
            var googlePlayKey = Social.Linker.LinkType.GooglePlay.ToString();
            OnSetLink(PlayerPrefsManager.Instance.Contains(googlePlayKey) == isLogIn);
        }

        _clientVersionText.text = string.Format("{0}.{1}", Constants.Version, Constants.Revision);
    }

    /// <summary>
    /// The equal-index return absorbs the calls fired when OnInit or CancelChangeLanguage assigns
    /// _language.value. Otherwise a box offers Cancel, OK or close, and only OK records the change.
    /// </summary>
    private void OnChangeLanguage(int value)
    {
        if (value == _selectLangauge)
        {
            return;
        }

        Debug.Log("OnLanguageChange value : " + value);
        var messageBox = MessageBox.Instance;
        messageBox.AddButton(Localizing.Instance.MessageBox_Cancel.GetValue(), () => CancelChangeLanguage(), UIButton.ColorType.Red);
        messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), () => RequestChangeLanguage(value), UIButton.ColorType.Blue);
        // Closing the box counts as Cancel, so the dropdown returns to the saved selection.
        messageBox.OnCloseButtonClick += CancelChangeLanguage;
        messageBox.Open(string.Empty, string.Format(Localizing.Instance.GetValue("UI.SettingWindow.DialogWindow.Locale"), _langaugeOptions[value]));
    }

    /// <summary>
    /// Only records the choice: it sets the session flag, disables the dropdown component and saves
    /// the locale. OnInit reads the saved locale the next time a popup is built.
    /// </summary>
    private void RequestChangeLanguage(int value)
    {
        Debug.Log("RequestLanguageChange value : " + value);
        UserConfig.ChangeLanguageRequested = true;
        _language.enabled = false;
        // Throws for an index past the end of SupportedLanguages.
        var language = IndexToLocale(value);
        PlayerPrefsManager.Instance.Set<SystemLanguage>(LanguageStr, language);
    }

    /// <summary>
    /// Reassigning the saved index fires OnChangeLanguage with an equal value, which returns at
    /// once.
    /// </summary>
    private void CancelChangeLanguage()
    {
        _language.value = _selectLangauge;
    }

    /// <summary>
    /// Applies at once without confirmation; the guard absorbs the call fired when OnInit assigns
    /// _inputType.value.
    /// </summary>
    private void OnChangeInputType(int value)
    {
        if ((int)GameManager.Instance.UserConfig.InputType == value)
        {
            return;
        }
        Debug.Log("OnInputTypeChange value : " + value);
        GameManager.Instance.UserConfig.InputType = (Common.Types.InputType)value;
    }

    /// <summary>
    /// Same confirm-then-record flow as OnChangeLanguage, using the sound option labels and
    /// SoundLanguageStr.
    /// </summary>
    private void OnChangeSoundLanguage(int value)
    {
        if (value == _selectSoundLanguage)
        {
            return;
        }

        Debug.Log("OnSoundLanguageChange value : " + value);

        var messageBox = MessageBox.Instance;
        messageBox.AddButton(Localizing.Instance.MessageBox_Cancel.GetValue(), () => CancelChangeSoundLanguage(), UIButton.ColorType.Red);
        messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), () => RequestChangeSoundLanguage(value), UIButton.ColorType.Blue);
        messageBox.OnCloseButtonClick += CancelChangeSoundLanguage;
        messageBox.Open(string.Empty, string.Format(Localizing.Instance.GetValue("UI.SettingWindow.DialogWindow.SoundLanguage"), _soundLanguageOptions[value]));
    }

    private void RequestChangeSoundLanguage(int value)
    {
        Debug.Log("RequestSoundLanguageChange value : " + value);
        UserConfig.ChangeSoundLanguageRequested = true;
        _soundLanguage.enabled = false;
        var language = IndexToLocale(value);
        PlayerPrefsManager.Instance.Set<SystemLanguage>(SoundLanguageStr, language);
    }

    private void CancelChangeSoundLanguage()
    {
        _soundLanguage.value = _selectSoundLanguage;
    }

    /// <summary>
    /// Compares against UserConfig.Graphic. The box has only OK, which saves the option under
    /// "Graphic" and sets the pending flag. The dialog names the option through
    /// UI.SettingWindow.GFX plus the enum name, e.g. UI.SettingWindow.GFX.High.
    /// </summary>
    private void OnChangeGraphic(int value)
    {
        if (UserConfig.Graphic == value)
        {
            return;
        }

        Debug.Log("OnChangeGraphic value : " + value);

        var messageBox = MessageBox.Instance;
        messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), () => RequestChangeGraphic(value), UIButton.ColorType.Blue);
        var graphicKey = string.Format("UI.SettingWindow.GFX.{0}", ((GraphicOption)value).ToString());
        messageBox.Open(string.Empty, string.Format(Localizing.Instance.GetValue("UI.SettingWindow.DialogWindow.Graphic"), Localizing.Instance.GetValue(graphicKey)));
    }

    private void RequestChangeGraphic(int value)
    {
        PlayerPrefsManager.Instance.Set<int>("Graphic", value);
        UserConfig.ChangeGraphicRequested = true;
    }

    /// <summary>
    /// The slider value goes straight into UserConfig.BgmVolume while the label shows it as a
    /// percentage rounded up.
    /// </summary>
    private void OnSetBGM(float value)
    {
        _BGMValue.text = Mathf.Ceil(value * 100.0f).ToString();
        GameManager.Instance.UserConfig.BgmVolume = value;
    }

    /// <summary>
    /// Same handling as OnSetBGM for the effects volume.
    /// </summary>
    private void OnSetSfx(float value)
    {
        _SfxValue.text = Mathf.Ceil(value * 100.0f).ToString();
        GameManager.Instance.UserConfig.SfxVolume = value;
    }

    private void OnFacebookButtonClick()
    {
        SingletonMonoBehaviour<FacebookModule>.Instance.Login();
        Debug.Log("OnFacebookButtonClick");
    }

    /// <summary>
    /// A stored GooglePlay key counts as linked: the key is deleted, Linker signs out and the
    /// button shows logged out. Otherwise authentication starts, and the button switches to linked
    /// only when OnLinkSocial is raised.
    /// </summary>
    private void OnGooglePlayButtonClick()
    {
        var googlePlayKey = Social.Linker.LinkType.GooglePlay.ToString();
        if (PlayerPrefsManager.Instance.Contains(googlePlayKey))
        {
            PlayerPrefsManager.Instance.Del(googlePlayKey);
            SingletonMonoBehaviour<Social.Linker>.Instance.SignOut();
            OnSetLink(false);
        }
        else
        {
            SingletonMonoBehaviour<Social.Linker>.Instance.Authenticate(true, false);
        }
    }

    /// <summary>
    /// Maps a dropdown index to SupportedLanguages; an index at or past Count throws with the index
    /// in the message.
    /// </summary>
    private SystemLanguage IndexToLocale(int index)
    {
        if (index >= LocaleManager.Instance.SupportedLanguages.Count)
        {
            throw new Exception(string.Format("Locale not found, {0}", index));
        }
        return LocaleManager.Instance.SupportedLanguages[index];
    }

    /// <summary>
    /// Inverse of IndexToLocale; a language missing from SupportedLanguages throws instead of
    /// returning -1, so a saved language outside the list makes OnInit throw.
    /// </summary>
    private int LocaleToIndex(SystemLanguage lan)
    {
        int index = LocaleManager.Instance.SupportedLanguages.IndexOf(lan);
        if (index < 0)
        {
            throw new Exception(string.Format("Locale not found, {0}", lan));
        }
        return index;
    }
    #endregion

    #region Event
    /// <summary>
    /// Reached through the registration in OnInit; the button is marked linked whatever param
    /// holds.
    /// </summary>
    [Event(EventAttributeType.OnLinkSocial)]
    public void OnLinkSocial(EventParamType param)
    {
        OnSetLink(true);
    }
    #endregion

    #region Privatbe functions
    /// <summary>
    /// Finds the children StateField, Background and Badge by name, so the button prefab must
    /// contain them. When linked, the badge is hidden and the log-in text and colour are shown.
    /// When not linked, the log-out text and the other colour are shown, and the badge appears only
    /// if MissionClearList holds DownloadGooglePlayAccount. A null list counts as not holding it.
    /// </summary>
    private void OnSetLink(bool isLogIn)
    {
        Text text = _googlePlayButton.gameObject.transform.Find("StateField").GetComponent<Text>();
        Image background = _googlePlayButton.gameObject.transform.Find("Background").GetComponent<Image>();

        if (isLogIn)
        {
            _googlePlayButton.gameObject.transform.Find("Badge").gameObject.SetActive(false);

            text.text = Localizing.Instance.GetValue("UI.SettingWindow.Link.State.LogIn");
            background.color = new Color32(63, 113, 255, 255);
        }
        else
        {
            var isMissionClear = false;
            if (LobbyModel.Instance.MissionClearList != null)
            {
                isMissionClear = LobbyModel.Instance.MissionClearList.ContainsKey((int)MissionType.DownloadGooglePlayAccount);
            }
            _googlePlayButton.gameObject.transform.Find("Badge").gameObject.SetActive(isMissionClear);

            text.text = Localizing.Instance.GetValue("UI.SettingWindow.Link.State.LogOut");
            background.color = new Color32(255, 64, 64, 255);
        }
    }

    /// <summary>
    /// Appends the current locale name to the fixed policy path and opens it in the system browser.
    /// </summary>
    private void PolicyView() // 개인정보처리 방침
    {
        var policyUrl = "https://www.policy-site.example/Policy/PrivacyPolicy/" + LocaleManager.Instance.GetCurrentLocale().ToString();
        Application.OpenURL(policyUrl);
    }

    /// <summary>
    /// Same pattern for the terms page.
    /// </summary>
    private void TermsView() // 이용 약관
    {
        var termsUrl = "https://www.policy-site.example/Policy/TermsOfService/" + LocaleManager.Instance.GetCurrentLocale().ToString();
        Application.OpenURL(termsUrl);
    }

    /// <summary>
    /// Builds the support query from device model, platform, OS, game version and nickname, each
    /// escaped as UTF-8 so spaces and symbols survive in the query; the numeric Pid is appended
    /// unescaped.
    /// </summary>
    private void CustomerServiceView()
    {
        var deviceInfo = WWW.EscapeURL(SystemInfo.deviceModel, System.Text.Encoding.UTF8);
        var osType = WWW.EscapeURL(Application.platform.ToString(), System.Text.Encoding.UTF8);
        var osVersion = WWW.EscapeURL(SystemInfo.operatingSystem, System.Text.Encoding.UTF8);
        var gameVersion = WWW.EscapeURL(Constants.Version, System.Text.Encoding.UTF8);
        var nickname = WWW.EscapeURL(MyInfo.Instance.Playerinfo.Nickname, System.Text.Encoding.UTF8);
        var customerServiceUrl = "http://help-desk.example/allm/consult?gameCode=seldanorfight&consultCn=" + MyInfo.Instance.Pid + "&consultUserPinId=" + nickname +
                                      "&device=" + deviceInfo + "&osType=" + osType + "&osVersion=" + osVersion + "&gameVersion=" + gameVersion;
        Debug.Log("Url : " + customerServiceUrl);
        Application.OpenURL(customerServiceUrl);
    }
    #endregion
}
