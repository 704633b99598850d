/*
 * Seven constant event-name strings; using these constants instead of literals keeps every sender
 * and listener on the same exact value.
 */
using UnityEngine;

public struct EventName
{
	public const string AWARD = "Award";
	public const string OPENLOADINGADS = "OpenLoadingAds";
	public const string CLOSELOADINGADS = "CloseLoadingAds";
	public const string OPENMESSAGEUNDERFRAME = "OpenMessageUnderframe";
	public const string GAMEOVER = "GameOver";
	public const string ContinueBtnAward = "CuntiuneBtnAwaid";
	public const string RemoveAdsEnableFalse = "RemoveAdsEnableFalse";
}
