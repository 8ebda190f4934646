/*
 * Static event hub for ad outcomes: video, rewarded-video, interstitial and coin-reward events. Ad
 * code calls a Fire method, and every handler attached to the matching field runs with the given
 * flag. A Fire call with no subscribers does nothing. The fields are public and static, so all
 * subscribers share them, and any code can also replace or clear them by plain assignment.
 */
using System;
using UnityEngine.UI;

namespace AldaRex
{
    /// <summary>
    /// The class holds no instance state. Listeners subscribe with += on the static fields, for
    /// example onCoinsRewarded += handler, and stay attached until they remove themselves with -=.
    /// </summary>
    public class PR_AdsEvents
    {
        public static Action<bool> onVideoLoaded;
        public static Action<bool> onVideoFailed;
        public static Action<bool> onRewardedVideoLoaded;
        public static Action<bool> onRewardedVideoFailed;
        public static Action<bool> onRewardedVideoCancelled;
        public static Action<bool> onRewardedVideoNotReady;
        public static Action<bool> onCoinsRewarded;
        public static Action<bool> onInterstitialLoaded;
        public static Action<bool> onInterstitialFailed;
        public static Action<bool> onInterstitialNotReady;
        /// <summary>
        /// Each Fire method follows this pattern: the null check skips the call when no handler is
        /// attached, because invoking a null delegate would throw a NullReferenceException.
        /// </summary>
        public static void FireVideoLoadedEvent(bool val)
        {
            if (onVideoLoaded != null)
            { onVideoLoaded(val); }
        }
        public static void FireVideoFailedEvent(bool val)
        {
            if (onVideoFailed != null)
            { onVideoFailed(val); }
        }
        public static void FireRewardedVideoLoadedEvent(bool val)
        {
            if (onRewardedVideoLoaded != null)
            { onRewardedVideoLoaded(val); }
        }
        public static void FireRewardedVideoFailedEvent(bool val)
        {
            if (onRewardedVideoFailed != null)
            { onRewardedVideoFailed(val); }
        }
        public static void FireRewardedVideoCancelledEvent(bool val)
        {
            if (onRewardedVideoCancelled != null)
            { onRewardedVideoCancelled(val); }
        }
        public static void FireRewardedVideoNotReadyEvent(bool val)
        {
            if (onRewardedVideoNotReady != null)
            { onRewardedVideoNotReady(val); }
        }
        public static void FireCoinsRewardedEvent(bool val)
        {
            if (onCoinsRewarded != null)
            { onCoinsRewarded(val); }
        }
        public static void FireInterstitialLoadedEvent(bool val)
        {
            if (onInterstitialLoaded != null)
            { onInterstitialLoaded(val); }
        }
        public static void FireInterstitialNotReadyEvent(bool val)
        {
            if (onInterstitialNotReady != null)
            { onInterstitialNotReady(val); }
        }
        public static void FireInterstitialFailedEvent(bool val)
        {
            if (onInterstitialFailed != null)
            { onInterstitialFailed(val); }
        }
    }
}
