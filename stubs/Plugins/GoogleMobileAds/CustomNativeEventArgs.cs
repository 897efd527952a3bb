// Stand-in for Google Mobile Ads (Api): the arguments of a loaded custom native ad.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
