namespace Com.Google.Android.Gms.Games.Stats
{
  using Com.Google.Android.Gms.Common.Api;

  /// <summary>
  /// The result of a call to Stats.loadPlayerStats.
  /// </summary>
  public interface Stats_LoadPlayerStatsResult : Result
  {
    /// <summary>
    /// Inherits getStatus from Result alongside the player stats it carries.
    /// </summary>
    PlayerStats getPlayerStats();
  }
}
