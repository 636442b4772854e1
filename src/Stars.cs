/*
 * Enlarges this object slightly on iPhone 5 generation devices, once at start.
 */
using System;
using UnityEngine;

[Serializable]
public class Stars : MonoBehaviour
{
	public virtual void Start()
	{
		if (iPhoneSettings.generation == iPhoneGeneration.iPhone5)
		{
			gameObject.transform.localScale = new Vector3(1.2f, 1.17f, 1f);
		}
	}
}
