namespace GooglePlayGames.BasicApi 
{
    /// <summary>
    /// Leaderboard time range identifiers.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Timespan of one day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Timespan of one week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// All-time timespan. This is the default.
        /// </summary>
        AllTime = 3
    }
}
