using System;
using UnityEngine;

/// <summary>
/// What a NotificationCenter post hands to each observer: who posted, the name and its data.
/// </summary>
[Serializable]
public class Notification
{
	public Component sender;
	public string name;
	public object data;

	public Notification(Component sender, string name, object data)
	{
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
