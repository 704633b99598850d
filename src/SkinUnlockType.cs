/*
 * Six constant strings whose values contain spaces and capitals, so compare them exactly.
 */
using UnityEngine;

public struct SkinUnlockType
{
	public const string BREAKBLOCKS = "Break Blocks";
	public const string HIGHSCORE = "High Score";
	public const string STARTGAME = "Start Game";
	public const string CONTINUE = "Continue";
	public const string CONTINUOUSLOGIN = "Continuous Login";
	public const string NOADS = "No Ads";
}
