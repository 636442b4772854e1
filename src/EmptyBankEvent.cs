/*
 * Handles the empty-bank popup's buttons: close it, go to the coin shop, or go to the free-coin
 * screen.
 */
using System;
using UnityEngine;

[Serializable]
public class EmptyBankEvent : MonoBehaviour{
	
	public virtual void OnClick()
	{
		String buttonClicked = gameObject.name;
		switch(buttonClicked)
		{
		case "close-btn":
			NotificationCenter.DefaultCenter().PostNotification(this, "HideCoinPopup");
			break;
		case "Buy":
			NotificationCenter.DefaultCenter().PostNotification(this, "UpdateLabels");
			NotificationCenter.DefaultCenter().PostNotification(this, "HideCoinPopup");
			// This is set after HideCoinPopup is posted, whose handler in CoinBank sets
			// isGameRunning back to true, so the shop opens with the game paused.
			GameStateController.isGameRunning = false;
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowCoinShop");
			break;
		case "Free":
			NotificationCenter.DefaultCenter().PostNotification(this, "HideCoinPopup");
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowFreeCoin");
			break;				
		}
	}
}
