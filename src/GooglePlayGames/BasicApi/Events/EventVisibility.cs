namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Visibility states for events.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is visible to others, but they will not receive notifications about it. This is the default state.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event is visible, and other users may be notified.
        /// </summary>
        Revealed = 2
    }
}
