namespace Galrazo.Tutorial
{
	public enum EventType
    {
        KeyDown,
        TaskComplete,
        TaskAdded,
        Hover,
        Move
    }

    /// <summary>
    /// GetType shares its name with object.GetType. Through an IEvent reference it returns the
    /// EventType, but through a class reference it may return the runtime Type.
    /// </summary>
    public interface IEvent
    {
        /// <summary>
        /// A string representing English that will represent the event that happens
        /// </summary>
        string EventString();

        /// <summary>
        /// Returns the event type of event this event is.
        /// </summary>
        /// <returns></returns>
        EventType GetType();
    }

}
