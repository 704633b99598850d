namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read cached data, or fetch data from the network if no cached data exists. This is the default source type.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Read data from the network only.
        /// </summary>
        ReadNetworkOnly
    }
}
