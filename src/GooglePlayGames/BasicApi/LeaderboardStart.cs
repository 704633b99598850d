namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard start options.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// The server returns the top scores. This is the default.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// The server returns the player-centered list of scores.
        /// </summary>
        PlayerCentered = 2
    }  
}
