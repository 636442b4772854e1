using System;
using UnityEngine;

[Serializable]
public class GCollect : MonoBehaviour
{
	public virtual void Start()
	{
		// Runs a full collection every 10 seconds, starting 30 seconds after Start.
		InvokeRepeating("Test", (float) 30, (float) 10);
	}

	public virtual void Test()
	{
		GC.Collect();
	}

	public virtual void Main()
	{
	}
}
