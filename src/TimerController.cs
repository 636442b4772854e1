using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Lazily created singleton that runs the registered TimeEvents on the game clock. Events of
/// destroyed scripts are dropped.
/// </summary>
[Serializable]
public class TimerController : MonoBehaviour
{
	[NonSerialized]
	private static TimerController timerController = null;
	private ArrayList events = new ArrayList();

	public static TimerController GetTimerController()
	{
		if (timerController == null)
		{
			GameObject gameObject = new GameObject("Timer Controller");
			timerController = (TimerController)gameObject.AddComponent(typeof(TimerController));
		}
		return timerController;
	}

	/// <summary>
	/// Registering an event that is already registered changes nothing, not even its next time.
	/// </summary>
	public virtual void RegisterEvent(TimeEvent timeEvent)
	{
		if (!events.Contains(timeEvent))
		{
			timeEvent.SetNextTime(Time.time + timeEvent.GetInterval());
			events.Add(timeEvent);
		}
	}

	public virtual void UnRegisterEvent(TimeEvent timeEvent)
	{
		events.Remove(timeEvent);
	}

	public virtual void Update()
	{
		foreach (TimeEvent timeEvent in events.ToArray())
		{
			if (timeEvent.GetTarget() == null)
			{
				events.Remove(timeEvent);
			}
			else if (Time.time >= timeEvent.GetNextTime())
			{
				// Settled before the call, so the called method may register or unregister it.
				if (timeEvent.IsRepeat())
				{
					timeEvent.SetNextTime(timeEvent.GetNextTime() + timeEvent.GetInterval());
				}
				else
				{
					events.Remove(timeEvent);
				}
				timeEvent.GetTarget().SendMessage(timeEvent.GetMethod());
			}
		}
	}
}
