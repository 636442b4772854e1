/*
 * Resumes play on tap or click: sets the running flag, asks observers to refresh particles, shows
 * the HUD and hides two panels.
 */
using System;
using UnityEngine;

[Serializable]
public class CloseEvent : MonoBehaviour
{
	public UIPanel HUD;
	public UIPanel PrizeCabinet;
	public UIPanel Menu;

	public virtual void OnTap()
	{
		GameStateController.isGameRunning = true;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
		HUD.active = true;
		PrizeCabinet.active = false;
		this.Menu.active = false;
	}

	public virtual void OnClick()
	{
		OnTap();
	}
}
