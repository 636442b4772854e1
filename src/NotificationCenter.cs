using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One shared center: a post calls, through the engine's SendMessage, the method of the same name
/// on every observer registered under that name.
/// </summary>
[Serializable]
public class NotificationCenter
{
	[NonSerialized]
	private static NotificationCenter defaultCenter = null;
	private Hashtable notifications = new Hashtable();

	public static NotificationCenter DefaultCenter()
	{
		if (defaultCenter == null)
		{
			defaultCenter = new NotificationCenter();
		}
		return defaultCenter;
	}

	/// <summary>
	/// An observer asking again for the same name is still called once per post.
	/// </summary>
	public virtual void AddObserver(Component observer, string name)
	{
		if (!notifications.ContainsKey(name))
		{
			notifications[name] = new ArrayList();
		}
		ArrayList observers = (ArrayList)notifications[name];
		if (!observers.Contains(observer))
		{
			observers.Add(observer);
		}
	}

	public virtual void PostNotification(Component sender, string name)
	{
		PostNotification(sender, name, null);
	}

	/// <summary>
	/// Destroyed observers are dropped; a name nobody observes does nothing.
	/// </summary>
	public virtual void PostNotification(Component sender, string name, object data)
	{
		ArrayList observers = (ArrayList)notifications[name];
		if (observers == null)
		{
			return;
		}
		Notification notification = new Notification(sender, name, data);
		foreach (Component observer in observers.ToArray())
		{
			if (observer == null)
			{
				observers.Remove(observer);
			}
			else
			{
				observer.SendMessage(name, notification);
			}
		}
	}
}
