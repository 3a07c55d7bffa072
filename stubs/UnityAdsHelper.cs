// Ad service stand-in (not the ad network's code): there is no ad network here. Once initialized,
// every zone is ready, and an ad shown plays to its end at once and calls onFinished.
using System;

public static class UnityAdsHelper
{
    static bool initialized;

    public static Action onFinished;

    public static void Initialize() { initialized = true; }

    public static bool IsReady(string zoneId) { return initialized; }

    public static void ShowAd(string zoneId)
    {
        if (initialized && onFinished != null)
            onFinished();
    }
}
