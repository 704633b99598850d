using UnityEngine;

/// <summary>
/// GPGS identifier.
/// </summary>
public static class GPGSIds {
	/// <summary>
	/// Id passed to Play Games for the only leaderboard listed here.
	/// </summary>
	public const string leaderboard_hit_ball = "GPGS_LEADERBOARD_ID";
}
