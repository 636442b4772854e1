/*
 * Pulses the shared material's color between two colors while bucket mode is on, and resets it to
 * the start color when a false notification arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GuttersGlow : MonoBehaviour {
	
	public Color colorStart;
	public Color colorEnd;
	public float duration;
	
	public bool bucketFlag;
		
	public GuttersGlow ()
	{
		duration = 1.0f;
	}
	
	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this,"GutterGlowNotification");
		// Every instance posts false on Start, which resets each observer registered so far to
		// colorStart.
		NotificationCenter.DefaultCenter().PostNotification(this,"GutterGlowNotification",false);
	}
	
	public virtual void GutterGlowNotification(Notification notification)
	{
		bucketFlag = (bool)notification.data;
		
		if(bucketFlag)
		{
			StartCoroutine(GutterGlow());
		}
		else
		{
			renderer.sharedMaterial.color = colorStart;
		}
		
	}
	
	public virtual IEnumerator GutterGlow () {
		
		// PingPong makes the blend go 0→1→0 every two seconds; at Time.time 1.5 it is 0.5. A
		// further true notification starts a second chain of this coroutine, which sets the same
		// color.
		float lerp = Mathf.PingPong(Time.time, duration);
		renderer.sharedMaterial.color = Color.Lerp(colorStart, colorEnd, lerp);
		if(bucketFlag)
		{
			yield return new WaitForSeconds(0.05f);
			RepeatGutterGlow();
		}
		else
		{
			renderer.sharedMaterial.color = colorStart;			
		}		
	}
	
	public virtual void RepeatGutterGlow()
	{
		if(bucketFlag)
		{
			StartCoroutine(GutterGlow());
		}
		else
		{
			renderer.sharedMaterial.color = colorStart;			
		}		
	}
}
