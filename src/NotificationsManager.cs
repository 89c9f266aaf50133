using System;
using System.Collections.Generic;

/// <summary>
/// Local notifications by id. Scheduling an id again replaces its notification. The device side
/// is a record of what is scheduled and when it fires.
/// </summary>
public class NotificationsManager : GameObjectSingleton<NotificationsManager>
{
    public class Notification
    {
        public string Title;
        public string Text;
        public DateTime FireTimeUtc;
    }

    private readonly Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();

    public IDictionary<int, Notification> Scheduled
    {
        get { return scheduled; }
    }

    public void Schedule(int secondsFromNow, string title, string text, int id)
    {
        scheduled[id] = new Notification { Title = title, Text = text, FireTimeUtc = DateTime.UtcNow.AddSeconds(secondsFromNow) };
    }

    public void Cancel(int id)
    {
        scheduled.Remove(id);
    }
}
