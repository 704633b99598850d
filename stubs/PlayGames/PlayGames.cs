// Stand-in for Google Play Games (GooglePlayGames) and the Play services types its bindings name: sign-in and leaderboards.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        /// <summary>Best score reported per leaderboard id. Cleared on reset.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        /// <summary>Every call: "Authenticate", "ReportScore BOARD SCORE", "ShowLeaderboardUI BOARD". Cleared on reset.</summary>
        public static readonly List<string> Calls = new List<string>();

        private static PlayGamesPlatform instance;
        private bool authenticated;

        static PlayGamesPlatform()
        {
            Engine.Resetting += () =>
            {
                Scores.Clear();
                Calls.Clear();
                instance = null;
            };
        }

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public bool IsAuthenticated() => authenticated;

        /// <summary>Sign-in always succeeds.</summary>
        public void Authenticate(Action<bool> callback)
        {
            Record("Authenticate");
            authenticated = true;
            callback?.Invoke(true);
        }

        /// <summary>Keeps the best score of each board, as a leaderboard does.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Record("ReportScore " + board + " " + score);
            long best;
            if (!Scores.TryGetValue(board, out best) || score > best)
            {
                Scores[board] = score;
            }
            // Answers true at once; the plugin answers after the submission, possibly false.
            callback?.Invoke(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            // Only logs the call and the stored best score; the plugin opens the leaderboard
            // screen instead.
            Record("ShowLeaderboardUI " + board);
            long best;
            Console.WriteLine("[PlayGames] leaderboard " + board + ": "
                + (Scores.TryGetValue(board, out best) ? best.ToString() : "no score"));
        }

        private static void Record(string call)
        {
            Console.WriteLine("[PlayGames] " + call);
            Calls.Add(call);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Has no members, unlike the plugin's enum, which names Success and several failure statuses.
    /// </summary>
    public enum ResponseStatus
    {
    }

    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
