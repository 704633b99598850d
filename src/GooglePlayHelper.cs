/*
 * Reports the saved high score to the hit_ball leaderboard and opens that leaderboard's UI. When
 * the player is not signed in to Play Games, it signs in first. Both paths reach ReportAndShow,
 * and a failed sign-in only logs and shows nothing.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Signs in to Play Games when needed, reports the best score and shows the leaderboard.
/// </summary>
public class GooglePlayHelper : MonoBehaviour
{
    public static GooglePlayHelper instance = null;

    void Awake()
    {
        // Only the first instance to wake is kept, and a later copy leaves the static reference as
        // it is.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ShowLeaderboard()
    {
        PlayGamesPlatform platform = PlayGamesPlatform.Instance;
        if (!platform.IsAuthenticated())
        {
            platform.Authenticate(success =>
            {
                if (success)
                {
                    ReportAndShow(platform);
                }
                else
                {
                    Debug.Log("GooglePlay: sign-in failed");
                }
            });
        }
        else
        {
            ReportAndShow(platform);
        }
    }

    void ReportAndShow(PlayGamesPlatform platform)
    {
        platform.ReportScore(SaveData._instance.player.HighScore, GPGSIds.leaderboard_hit_ball, success =>
        {
            Debug.Log("GooglePlay: report score " + (success ? "succeeded" : "failed"));
        });
        // The UI is opened right after the report is sent, without waiting for the report's
        // callback.
        platform.ShowLeaderboardUI(GPGSIds.leaderboard_hit_ball);
    }
}
