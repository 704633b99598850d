/*
 * One game id per platform plus two placement names shared by both platforms.
 */
using UnityEngine;

public struct UnityAdsConfig
{
	public const string GAMEID_ANDROID = "UNITY_ADS_GAME_ID_ANDROID";
	public const string GAMEID_IOS = "UNITY_ADS_GAME_ID_IOS";
	public const string VIDEOID = "rewardedVideo";
	public const string INTERSTITIALID = "levelupInterstitial";
}
