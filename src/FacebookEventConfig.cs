/*
 * Constant analytics event names: button and skin actions, then screen and state names, then
 * new/old user ad events, then a network event.
 */
using UnityEngine;

public struct FacebookEventConfig
{
	public const string LEVELSTATISTIC = "LevelStatistic";
	public const string CONTINUEBUTTON = "ContinueButton";
	public const string SHOPBUTTON = "ShopButton";
	public const string SKINUSE = "SkinUse";
	public const string NOADS = "NoAds";
	public const string CLICKSTART = "ClickStart";
	public const string CLICKRESTART = "ClickRestart";
	public const string SKIN_REDBUTTON_SHOW = "Skin_RedButton_Show";
	public const string CLICKNOTHANKS = "ClickNoThanks";

	/// <summary>
	/// GAMEOVER has the same value as EventName.GAMEOVER ("GameOver"), so both constants compare
	/// equal as strings.
	/// </summary>
	public const string GAMEOVER = "GameOver";
	public const string GAMESTART = "GameStart";
	public const string GAMESHOP = "GameShop";
	public const string GAMECONTINUE = "GameContinue";
	public const string CONGRATULATION = "Congratulation";
	public const string BACK2GAME = "Back2Game";
	public const string TIMEOVER = "TimeOver";
	public const string GAMEBACK = "GameBack";

	/// <summary>
	/// These come in new_ and old_ pairs for video start, video end and interstitial; the case
	/// differs between "Start" and "end", and the values are compared as written, so copy them
	/// exactly.
	/// </summary>
	public const string NEW_USER_VIDEO_START = "new_video_Start";
	public const string OLD_USER_VIDEO_START = "old_video_Start";
	public const string NEW_USER_VIDEO_END = "new_video_end";
	public const string OLD_USER_VIDEO_END = "old_video_end";
	public const string NEW_USER_INTERSTITIAL = "new_interstitial";
	public const string OLD_USER_INTERSTITIAL = "old_interstitial";

	public const string NETWORK = "network";
}
