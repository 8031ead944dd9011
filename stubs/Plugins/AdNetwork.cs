// Stand-in for the ad network (the code names no ad SDK): a rewarded ad that can be ready, is shown, and
// reports back as watched on the next frame. Readiness is the network's answer; a test may turn it off.
using System;
using UnityEngine;

public static class AdNetwork
{
    /// <summary>Whether the network has a rewarded ad loaded.</summary>
    public static bool RewardedReady = true;

    static AdNetwork()
    {
        EngineHost.ResetHooks += () => RewardedReady = true;
    }

    public static bool IsRewardedReady() => RewardedReady;

    /// <summary>Shows the rewarded ad when one is ready; onWatched runs once it has been watched to the end.</summary>
    public static void ShowRewarded(Action onWatched)
    {
        if (!RewardedReady) return;
        EngineHost.NextFrame(onWatched);
    }
}
