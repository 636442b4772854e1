/*
 * Handles two notifications that switch between the HUD and a set of popup panels. ClosePopups
 * resumes play, clears the shared window-open flag and shows the HUD with every listed popup
 * hidden. ShowDialog pauses play and swaps the HUD for the dialog panel, hiding only the cabinet,
 * menu and coin shop.
 */
using System;
using UnityEngine;

[Serializable]
public class ClosePopup : MonoBehaviour
{
	public UIPanel HUD;
	public UIPanel PrizeCabinet;
	public UIPanel Menu;
	public UIPanel CoinShop;
	public UIPanel dialog;
	public UIPanel freeCoins;
	public UIPanel levelup;
	public GameObject dailyMessage;
	public UIPanel dailyChallenge;
	public UIPanel dailyChallengeReward;

	public virtual void Start()
	{
		// Each registered name matches a public method here that takes no arguments.
		NotificationCenter.DefaultCenter().AddObserver(this, "ClosePopups");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowDialog");
	}

	public virtual void ClosePopups()
	{
		GameStateController.isGameRunning = true;
		HUDScript.isAnyWindowOpen = false;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
		// HudPanel observes DefaultHudPanel and slides its drawer back if it is out.
		NotificationCenter.DefaultCenter().PostNotification(this, "DefaultHudPanel");
		HUD.active = true;
		dialog.active = false;
		PrizeCabinet.active = false;
		this.Menu.active = false;
		levelup.active = false;
		this.CoinShop.active = false;
		freeCoins.active = false;
		dailyMessage.active = false;
		dailyChallenge.active = false;
		dailyChallengeReward.active = false;
	}

	public virtual void ShowDialog()
	{
		// The flags are the reverse of ClosePopups, so a later ClosePopups undoes this state.
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
		HUD.active = false;
		dialog.active = true;
		PrizeCabinet.active = false;
		this.Menu.active = false;
		this.CoinShop.active = false;
	}
}
