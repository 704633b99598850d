/*
 * Constant analytics event names; every constant here has the same name and value in
 * FacebookEventConfig, which adds LEVELSTATISTIC and the screen-name group on top.
 */
using UnityEngine;

public struct GameAnalyticsConfig
{
	public const string CONTINUEBUTTON = "ContinueButton";
	public const string SHOPBUTTON = "ShopButton";
	public const string SKINUSE = "SkinUse";
	public const string NOADS = "NoAds";
	public const string CLICKSTART = "ClickStart";
	public const string CLICKRESTART = "ClickRestart";
	public const string SKIN_REDBUTTON_SHOW = "Skin_RedButton_Show";
	public const string CLICKNOTHANKS = "ClickNoThanks";
	/// <summary>
	/// As in FacebookEventConfig, these values mix "Start" and "end" in case, so copy them exactly.
	/// </summary>
	public const string NEW_USER_VIDEO_START = "new_video_Start";
	public const string OLD_USER_VIDEO_START = "old_video_Start";
	public const string NEW_USER_VIDEO_END = "new_video_end";
	public const string OLD_USER_VIDEO_END = "old_video_end";
	public const string NEW_USER_INTERSTITIAL = "new_interstitial";
	public const string OLD_USER_INTERSTITIAL = "old_interstitial";

	public const string NETWORK = "network";
}
