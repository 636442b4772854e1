/*
 * Handles the free-coin screen's buttons. Close and CoinShop close the popups, and CoinShop also
 * opens the shop paused. The two sponsored options first check reachability and show the network
 * dialog when offline. The reward method resets a stored flag, grants the video payout through
 * notifications, and shows a status dialog with the congrats sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class FreeCoinEvents : MonoBehaviour{
	
	public virtual void OnClick()//list of button events on the scene
	{
		String buttonClicked = gameObject.name;
		switch(buttonClicked)
		{
		case "close-btn":
			NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
			break;

		case "CoinShop":
			NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
			NotificationCenter.DefaultCenter().PostNotification(this, "UpdateLabels");
			GameStateController.isGameRunning = false;
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowCoinShop");
			break;			
		
		case "SponsoredVideo"://free coins
			if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
				NotificationCenter.DefaultCenter().PostNotification(this,"ShowInternetDialog");
			}
			else
			{
				// When ShowVideoAdd returns false, a not-available dialog with the NO_VIDEO text
				// replaces the popups.
				if(!VungleComboUI.ShowVideoAdd())
				{
					NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
					NotificationCenter.DefaultCenter().PostNotification(this,"ShowContentsNotAvailable",StringConstants.NO_VIDEO);
				}
			}
			break;
			
		case "SponsoredApp":
			if(iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
				NotificationCenter.DefaultCenter().PostNotification(this,"ShowInternetDialog");
			}
			else
			{
				// The plugin object is looked up by name on each click, and ShowOfferWalls is
				// called on its TapjoySample component.
				var go = GameObject.Find("TapjoyPlugin");
				TapjoySample ts = (TapjoySample)go.GetComponent("TapjoySample");
				ts.ShowOfferWalls();
			}
			break;			
		}
	}
	
	public virtual void RewardForVungle(){
		// The "vungle_end" key is set to 0 and saved before the payout is granted.
		PlayerPrefs.SetInt("vungle_end",0);
		PlayerPrefs.Save();
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		// The ";1" suffix makes ShowStatusDialog show the congrats sprite.
		NotificationCenter.DefaultCenter().PostNotification(
				this,
				"ShowStatusDialog",
				StringConstants.CONGRATULATIONS +
					GameStateController.GetGameStateController().GetVungleCoinPayout() +
					StringConstants.SPONSORED_VIDEO+";1");
		NotificationCenter.DefaultCenter().PostNotification(this, "IncrementCoins", GameStateController.GetGameStateController().GetVungleCoinPayout());
		NotificationCenter.DefaultCenter().PostNotification(this, "FreeCoinsEvent", "Vungle+"+GameStateController.GetGameStateController().GetVungleCoinPayout());
	}

}
