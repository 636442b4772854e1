using System;
using UnityEngine;

/// <summary>
/// A method of a script that TimerController calls after the interval, again each interval when
/// repeat is set, else once.
/// </summary>
[Serializable]
public class TimeEvent
{
	private MonoBehaviour target;
	private string method;
	private bool repeat;
	private float interval;
	private float nextTime;

	public TimeEvent(MonoBehaviour target, string method, bool repeat, float interval)
	{
		this.target = target;
		this.method = method;
		this.repeat = repeat;
		this.interval = interval;
	}

	public virtual MonoBehaviour GetTarget()
	{
		return this.target;
	}

	public virtual string GetMethod()
	{
		return this.method;
	}

	public virtual bool IsRepeat()
	{
		return this.repeat;
	}

	public virtual float GetInterval()
	{
		return this.interval;
	}

	public virtual float GetNextTime()
	{
		return this.nextTime;
	}

	public virtual void SetNextTime(float nextTime)
	{
		this.nextTime = nextTime;
	}
}
