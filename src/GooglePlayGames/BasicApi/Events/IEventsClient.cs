namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Client interface for Events API.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Asynchronously retrieves all of the user's events.
        /// </summary>
        /// <param name="source">The source of the data.</param>
        /// <param name="callback">Callback invoked when the events are retrieved.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Asynchronously retrieves a single event.
        /// </summary>
        /// <param name="source">The source of the data.</param>
        /// <param name="eventId">The ID of the event.</param>
        /// <param name="callback">Callback invoked when the event is retrieved.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event by the specified number of steps.
        /// </summary>
        /// <param name="eventId">The ID of the event.</param>
        /// <param name="stepsToIncrement">The number of steps to increment the event by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
