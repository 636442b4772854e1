/*
 * Button handler whose OnClick closes popups when its object is named close-btn and otherwise
 * posts HideDailyChallengeWindow.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DailyChallengeEvents : MonoBehaviour
{
	public DailyChallengeEvents()
	{
	}
	
	public virtual void OnClick()
	{
		if(gameObject.name == "close-btn")
			NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
		else
			NotificationCenter.DefaultCenter().PostNotification(this,"HideDailyChallengeWindow");
	}
}
