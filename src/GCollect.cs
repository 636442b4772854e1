/*
 * Forces a full garbage collection every 10 seconds, starting 30 seconds after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class GCollect : MonoBehaviour
{
	public virtual void Start()
	{
		InvokeRepeating("Test", 30f, 10f);
	}

	public virtual void Test()
	{
		GC.Collect();
	}

	public virtual void Main()
	{
	}
}
