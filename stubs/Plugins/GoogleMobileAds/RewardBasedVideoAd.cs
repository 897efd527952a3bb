// Stand-in for Google Mobile Ads (Api): the rewarded video ad. No ad network is reached from here,
// so a load request is answered by OnAdFailedToLoad with no ad to show; only a test may set
// fillsAds to have ads loaded, and a loaded ad once shown plays through to its reward.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();

        private bool _loaded;

        private RewardBasedVideoAd()
        {
        }

        public bool fillsAds { get; set; }

        public static RewardBasedVideoAd Instance
        {
            get { return _instance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (!fillsAds)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }

            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        /// <summary>
        /// Plays the loaded ad through: it opens, starts, grants the reward of its ad unit, which
        /// the stand-in has none configured for, and closes.
        /// </summary>
        public void Show()
        {
            if (!_loaded)
            {
                return;
            }

            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = string.Empty });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
