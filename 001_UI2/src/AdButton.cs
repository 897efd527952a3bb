/*
 * Shows the rewarded-ad button in the lobby. A click plays an ad through AdMobManager and shows a
 * wait overlay, and the event system then delivers status, reward and close results back here.
 * OnStatusAds loads the reward table entry, the refill time and the rewardable count, and
 * OnRewardAds recomputes the time and count after a reward. Both end in OnCheckShow, which decides
 * visibility from those fields. OnRewardAds reuses the reward entry that OnStatusAds stored, so a
 * status result must arrive first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdButton : MonoBehaviour
{
    [SerializeField] private Text _elixirField;
    [SerializeField] private Text _jewelField;
    [SerializeField] private Text _countField;
    [SerializeField] private GameObject _adWait;
    [SerializeField] private GameObject _stack;
    
    /// <summary>
    /// Reward settings read in OnStatusAds; they supply the refill interval and the displayed
    /// elixir and jewel amounts.
    /// </summary>
    Common.StaticData.AdsRewardInfo _adsRewardInfo;

    /// <summary>
    /// UTC moment when another reward becomes available: the last receive time plus the refill
    /// interval.
    /// </summary>
    System.DateTime _resetTime;

    private UIButton _button;
    private int _count;

    private void Awake()
    {
        // Registering lets the event-attributed methods below receive their events; OnDestroy
        // undoes it so a destroyed button gets no more calls.
        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.Register(this);
    }
    public void OnDestroy()
    {
        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.Unregister(this);
    }

    void Start()
    {
        _button = GetComponent<UIButton>();
        _button.onClick.AddListener(() => {
            Utility.SingletonMonoBehaviour<AdMobManager>.Instance.Show();
            _adWait.SetActive(true);
        });
    }

    void OnCheckShow()
    {
        if (UI2.Lobby.LobbyModel.Instance.MysticOrbLevel <= 0)
        {
            this.gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(_count > 0);
        // Example: with _count 0 and _resetTime already passed, _count becomes 1 and the button
        // shows. With _count 0 before the reset time, the button stays hidden.
        if (System.DateTime.UtcNow >= _resetTime)
        {
            _count = _count == 0 ? 1 : _count;
            gameObject.SetActive(true);
        }

        _countField.text = _count.ToString();
        // The stack graphic appears only when exactly two rewards are available.
        _stack.SetActive(_count == 2);
    }

    [Events.Event(Events.EventAttributeType.OnStatusAds)]
    public void OnStatusAds(Events.OnStatusAdsParam param)
    {
        if (param.Result.ErrorCode != Types.LobbyErrors.Success)
            return;


        if (UI2.Lobby.LobbyModel.Instance.MysticOrbLevel == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        _adsRewardInfo = Common.StaticInfo.StaticInfoManager.Instance.AdsRewardInfos[1];
        System.DateTime lastReceive = param.Result.LastReceive;
        _resetTime = lastReceive.AddSeconds(_adsRewardInfo.RefillInterval);

     
        _count = Net.WWW.Model.AdsHelper.CalculateRewardableCount(lastReceive);
        
        _elixirField.text = _adsRewardInfo.MinElixir.ToString();
        _jewelField.text = _adsRewardInfo.Jewel.ToString();

        OnCheckShow();
    }
    [Events.Event(Events.EventAttributeType.OnRewardAds)]
    public void OnRewardAds(Events.OnRewardAdsParam param)
    {
        // The wait overlay is dropped on both failure and success, so it does not outlive the ad
        // result.
        _adWait.SetActive(false);

        if (param.Result.ErrorCode != Types.LobbyErrors.Success)
        {
            UI2.Common.MessageBox _messageBox = UI2.Common.MessageBox.Instance;
            _messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), null, UIButton.ColorType.Blue);
            _messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.LobbyErrors.Window.Ads.TimeOut"));
            return;
        }

        System.DateTime lastReceive = param.Result.LastReceive;
        _resetTime = lastReceive.AddSeconds(_adsRewardInfo.RefillInterval);


        _count = Net.WWW.Model.AdsHelper.CalculateRewardableCount(lastReceive);

        Utility.SingletonMonoBehaviour<Effect.EffectManager>.Instance.PlayUISound(Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.AdsRewardSfxPath);
        
        GetRewardMotion.Instance.Show(transform.position, GetRewardMotion.Type.Elixir, 0.6f, 10 );
        GetRewardMotion.Instance.Show(transform.position, GetRewardMotion.Type.Jewel, 0.6f, 2 );

        OnCheckShow();
    }
    [Events.Event(Events.EventAttributeType.OnCloseAds)]
    public void OnCloseAds(Events.EventParamType param)
    {
        _adWait.SetActive(false);
    }

    [Events.Event(Events.EventAttributeType.OnChangeMenu)]
    public void OnChangeMenu(Events.OnChangeMenuParam param)
    {
        OnCheckShow();
    }
}
