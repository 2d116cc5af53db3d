namespace Galrazo.Tutorial
{
    /// <summary>
    /// Notify receives every event, so implementations must ignore types they do not track.
    /// Returning true reports the condition as met.
    /// </summary>
    public interface ICondition
    {

		/// <summary>
		/// Returns an English sentence representing the condition
		/// </summary>
		/// <returns></returns>
        string ConditionString();

		/// <summary>
		/// The event handler, this is called every time an event happens. 
		/// 
		/// If this returns true the condition the condition is true
		/// </summary>
		/// <param name="e">The event</param>
		/// <returns>Returns true if the condition is true, false otherwise</returns>
        bool Notify(IEvent e);
    }
}
