/*
 * Event for an added task, holding its name and reporting the TaskAdded kind.
 */
namespace Galrazo.Tutorial
{
    public class TaskAddedEvent : IEvent
    {
        public string name;
        public TaskAddedEvent(string name)
        {
            this.name = name;
        }
        public string EventString()
        {
            // A null name leaves just the prefix.
            return "Task Added: " + name;
        }
        public EventType GetType()
        {
            return EventType.TaskAdded;
        }
    }
}
