using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Routes notifications by name: each observer of a name gets the message of that name, with the
/// Notification as its argument, while its object still exists.
/// </summary>
public class NotificationCenter
{
	static NotificationCenter defaultCenter;
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
				defaultCenter = new NotificationCenter();
			return defaultCenter;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		if (!observers.ContainsKey(name))
			observers[name] = new List<Component>();
		if (!observers[name].Contains(observer))
			observers[name].Add(observer);
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(new Notification(sender, name));
	}

	public void PostNotification(Component sender, string name, Hashtable data)
	{
		PostNotification(new Notification(sender, name, data));
	}

	void PostNotification(Notification notification)
	{
		if (!observers.ContainsKey(notification.name))
			return;
		List<Component> list = observers[notification.name];
		// A destroyed observer compares equal to null and is dropped.
		list.RemoveAll(observer => observer == null);
		foreach (Component observer in list.ToArray())
			observer.SendMessage(notification.name, notification);
	}
}
