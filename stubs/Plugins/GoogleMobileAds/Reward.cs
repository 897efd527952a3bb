// Stand-in for Google Mobile Ads (Api): the reward a rewarded video grants once watched.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }
}
