// Stand-in for the NotificationCenter script the game leans on: observers are called by the
// notification's name, as with SendMessage.
using System.Collections.Generic;
using UnityEngine;

public class Notification
{
    public Component sender;
    public string name;
    public object data;
    public Notification(Component sender, string name, object data) { this.sender = sender; this.name = name; this.data = data; }
}

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    public static NotificationCenter DefaultCenter { get { return defaultCenter ?? (defaultCenter = new NotificationCenter()); } }
    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<Component>();
        if (!list.Contains(observer)) list.Add(observer);
    }
    public void RemoveObserver(Component observer, string name)
    {
        List<Component> list;
        if (observers.TryGetValue(name, out list)) list.Remove(observer);
    }
    public void PostNotification(Component sender, string name) { PostNotification(sender, name, null); }
    /// <summary>Calls the method of that name on every live observer; destroyed ones are dropped.</summary>
    public void PostNotification(Component sender, string name, object data)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list)) return;
        list.RemoveAll(o => !o);
        foreach (Component o in list.ToArray()) Engine.CallMethod(o, name, new Notification(sender, name, data));
    }
}
