namespace Com.Google.Android.Gms.Games.Stats
{
  using Com.Google.Android.Gms.Common.Api;

  public interface Stats
  {
    /// <summary>Act as a transport for player stat retrieval.</summary>
    PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(
        GoogleApiClient apiClient, bool forceReload);
  }
}
