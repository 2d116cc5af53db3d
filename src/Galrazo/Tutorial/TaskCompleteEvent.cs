/*
 * Event for a completed task, holding its name and reporting the TaskComplete kind.
 */
namespace Galrazo.Tutorial
{
    public class TaskCompleteEvent : IEvent
    {
        public string name;
        public TaskCompleteEvent(string name)
        {
            this.name = name;
        }
        public string EventString()
        {
            // A null name leaves just the prefix.
            return "Task Complete: " + name;
        }
        public EventType GetType()
        {
            return EventType.TaskComplete;
        }
    }
}
