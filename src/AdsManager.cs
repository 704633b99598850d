/*
 * Keeps an instance across scene loads, requests a bottom banner at start unless the player bought
 * ad removal, and shows rewarded videos and interstitials through GoogleMobileAdsHelper.
 * Interstitials are driven by two counters, pauses and skips, each reset to zero once it reaches
 * its remote-config threshold; the interstitial then still needs no ad removal, a level at least
 * the configured start level, and a ready ad.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows ads through GoogleMobileAdsHelper and paces interstitials by RemoteConfig.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance = null;
    int pauseNumber;
    int skippedTimes;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (!SaveData._instance.player.IsBuyRemoveAds)
        {
            GoogleMobileAdsHelper.instance.RequestBanner(AdSize.Banner, AdPosition.Bottom);
        }
    }

    public bool IsVideoReady()
    {
        return GoogleMobileAdsHelper.instance.IsVideoReady();
    }

    public bool IsInterstitialReady()
    {
        return GoogleMobileAdsHelper.instance.IsInterstitialReady();
    }

    public void ShowVideo(Action award)
    {
        // When no video is ready nothing is logged and award is never called.
        if (!IsVideoReady())
        {
            return;
        }
        FacebookEvent.instance.UserVideoStart();
        GameAnalyticsEvent.instance.UserVideoStartEvent();
        GoogleMobileAdsHelper.instance.ShowRewardBasedVideo(award, null);
    }

    public void AddPauseNumber()
    {
        pauseNumber++;
        // With a threshold of 3 the third pause tries an interstitial; the counter resets even
        // when ShowInterstitial then shows nothing.
        if (pauseNumber >= GetConfig("interstitial_pause_times"))
        {
            pauseNumber = 0;
            ShowInterstitial();
        }
    }

    public void AddSkippedTimes()
    {
        skippedTimes++;
        if (skippedTimes >= GetConfig("interstitial_nothanks_times"))
        {
            skippedTimes = 0;
            ShowInterstitial();
        }
    }

    void ShowInterstitial()
    {
        if (SaveData._instance.player.IsBuyRemoveAds)
        {
            return;
        }
        if (SaveData._instance.player.Level < GetConfig("interstitial_start_level"))
        {
            return;
        }
        if (!IsInterstitialReady())
        {
            return;
        }
        GoogleMobileAdsHelper.instance.ShowInterstitial();
        FacebookEvent.instance.UserInterstitial();
        GameAnalyticsEvent.instance.UserInterstitial();
    }

    int GetConfig(string key)
    {
        // Defaults are ints, fetched values are strings, so both go through ToString.
        return int.Parse(RemoteConfig.Instance().getDic()[key].ToString());
    }
}
