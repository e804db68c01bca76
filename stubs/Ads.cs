// Stand-in for the ad SDK that LANRIDORHeyzap calls (HeyzapAds, HZBannerAd, HZInterstitialAd) and for
// ADCVideoZoneType, the enum of ADCVideoZone. Not the SDK: no ad service is reached and no ad is shown;
// each call writes one console line naming the call and its argument.
using System;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) => Console.WriteLine($"HeyzapAds.start({publisherId}, {options})");
    public static void showMediationTestSuite() => Console.WriteLine("HeyzapAds.showMediationTestSuite()");
}

public static class HZBannerAd
{
    public const string POSITION_TOP = "top";
    public const string POSITION_BOTTOM = "bottom";

    public static void show(string position) => Console.WriteLine($"HZBannerAd.show({position})");
}

public static class HZInterstitialAd
{
    public static void show(string tag) => Console.WriteLine($"HZInterstitialAd.show({tag})");
}

/// <summary>Only the default value: nothing reads a zone's type.</summary>
public enum ADCVideoZoneType
{
    None
}
