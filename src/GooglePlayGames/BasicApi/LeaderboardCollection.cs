namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection identifiers.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboard. This is the default.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboard.
        /// </summary>
        Social = 2
    }  
}
