/*
 * String constants for the mobile ads setup, grouped by platform: an app id and one id per ad
 * format for Android and for iOS.
 */
using UnityEngine;

public struct AdmobConfig
{
	public const string APPID_ANDROID = "ADMOB_APP_ID_ANDROID";
	public const string BANNERID_ANDROID = "ADMOB_BANNER_ID_ANDROID";
	public const string INTERSTITIALID_ANDROID = "ADMOB_INTERSTITIAL_ID_ANDROID";
	public const string VIDEOID_ANDROID = "ADMOB_VIDEO_ID_ANDROID";
	public const string NATIVEBANNERID_ANDROID = "ADMOB_NATIVE_BANNER_ID_ANDROID";
	/// <summary>
	/// Only Android has this second banner, interstitial and video set (the _NEW constants); iOS
	/// keeps a single id per format.
	/// </summary>
	public const string BANNERID_NEW_ANDROID = "ADMOB_BANNER_ID_NEW_ANDROID";
	public const string INTERSTITIALID_NEW_ANDROID = "ADMOB_INTERSTITIAL_ID_NEW_ANDROID";
	public const string VIDEOID_NEW_ANDROID = "ADMOB_VIDEO_ID_NEW_ANDROID";

	public const string APPID_IOS = "ADMOB_APP_ID_IOS";
	public const string BANNERID_IOS = "ADMOB_BANNER_ID_IOS";
	public const string INTERSTITIALID_IOS = "ADMOB_INTERSTITIAL_ID_IOS";
	public const string VIDEOID_IOS = "ADMOB_VIDEO_ID_IOS";
	public const string NATIVEBANNERID_IOS = "ADMOB_NATIVE_BANNER_ID_IOS";
}
