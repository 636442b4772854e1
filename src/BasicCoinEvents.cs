/*
 * Adds to the basket or gutter coin counts when a coin enters this trigger, and posts popup
 * notifications for coins and prizes caught by the basket.
 */
using System;
using UnityEngine;

[Serializable]
public class BasicCoinEvents : MonoBehaviour{
	
	public GameStateController gameStateController;
	
	public virtual void Start(){
		gameStateController = GameStateController.GetGameStateController();
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// While bucket-coin mode is on, the gutters also count as basket, so a coin in gutter_left
		// then raises the basket count.
		if(gameObject.name == "basket" || gameStateController.GetIsBucketCoinActive()){
			if(other.tag=="Coins")
			{
				gameStateController.IncrementBasketCoins();
				NotificationCenter.DefaultCenter().PostNotification(this,"DisplayCoinPopup");
			}
			if(other.tag=="Prizes")
			{
				NotificationCenter.DefaultCenter().PostNotification(this,"DisplayPrizePopup");
			}
		}else{
			if((other.tag=="Coins") && (gameObject.name=="gutter_left"))
			{
				gameStateController.IncrementLeftGutterCoins();
			}
			
			if((other.tag=="Coins")&&(gameObject.name=="gutter_right"))
			{
				gameStateController.IncrementRightGutterCoins();
			}
			
		}
	}

}
