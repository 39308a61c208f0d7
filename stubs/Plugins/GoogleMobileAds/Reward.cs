// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api.Reward): the reward a rewarded video pays.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
    }
}
