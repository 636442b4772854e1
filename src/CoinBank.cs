/*
 * Shows the empty-bank popup when ShowCoinPopup is posted and closes it on HideCoinPopup or once
 * coins come back. While it is open, the game is paused, the HUD is hidden and UpdateTimer runs
 * each second to check the coin count and show the refill countdown.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinBank : MonoBehaviour{
	// header panel
	public UIPanel HUD;
	
	// get coin panel
	public UIPanel CoinBankPopup;
	
	// popup body object
	public GameObject bj;
	
	//timer
	public UILabel timer;
	
	public AudioClip noCoinSound;
	
	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowCoinPopup");
		NotificationCenter.DefaultCenter().AddObserver(this, "HideCoinPopup");
	}
	

	public virtual void ShowCoinPopup()
	{
		if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
		{
			audio.clip = noCoinSound;
			audio.Play();
		}
		
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		CoinBankPopup.active = true;
		
		iTween.ScaleTo(bj, iTween.Hash("time", 1, "x", 0.85f, "y", 0.85f));
		
		// The first tick comes after about a millisecond and the rest come every second, until
		// HideCoinPopup cancels them.
		InvokeRepeating ("UpdateTimer",0.001f,1.0f);
		
	}
	
	public virtual void HideCoinPopup()
	{

		CancelInvoke("UpdateTimer");

		// The body is shrunk to near zero so the next ScaleTo grows it from tiny up to 0.85.
		bj.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
		GameStateController.isGameRunning = true;
		HUDScript.isAnyWindowOpen = false;
		HUD.active = true;
		CoinBankPopup.active = false;			
	}
	
	public virtual void UpdateTimer()
	{
		int coins = GameStateController.GetGameStateController().GetUserStats().GetCoins();	
		if(coins > 0)
		{
			HideCoinPopup();
			return;
		}
		else if(HUDScript.timer>0)
		{
			// One-digit values get a leading zero, so 7 shows 00:07 and 42 shows 00:42; at zero
			// the label keeps its last text.
			if(HUDScript.timer>9)
			timer.text = "00:"+HUDScript.timer;
			else
			timer.text = "00:0"+HUDScript.timer;			
		}		
	}
}
