/*
 * Drives one shared message dialog whose label, button, checkbox and congrats sprite each Show
 * handler sets up in its own way. Every handler first posts ClosePopups, then pauses the game and
 * hides the HUD before filling in the widgets. The static shareFb flag and
 * GameStateController.prizeRedeemCoinReward carry the prize-redemption state to DialogEvent. When
 * the OK button is pressed, DialogEvent posts PrizeRedeemPost and PrizeRedeemCoinReward back to
 * this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Dialog : MonoBehaviour
{
	public UIPanel dialog;
	public UILabel msg;
	public UIImageButton btn;
	
	public UIPanel HUD;
	public UILabel btnText;
	public UICheckbox checkBtn;
	
	public UISprite congratsLabel;
	
	[NonSerialized]
	public static bool shareFb = false; 
	
	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowItuneDialog");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowProgressDialog");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowStatusDialog");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowPrizeRedemption");
		NotificationCenter.DefaultCenter().AddObserver(this, "RemoveParticle");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowContentsNotAvailable");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowInternetDialog");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowResume");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowWaiting");
		NotificationCenter.DefaultCenter().AddObserver(this, "PrizeRedeemPost");
		NotificationCenter.DefaultCenter().AddObserver(this, "PrizeRedeemCoinReward");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowNoDailyChallenge");
	}
	
	public virtual void ShowItuneDialog()
	{
		// ClosePopups is posted before the widgets are set up, so other panels close before this
		// dialog shows.
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		congratsLabel.active = false;
		msg.text = StringConstants.ITUNE_WAITING;
		msg.transform.localScale = new Vector3(40,40,1);
		dialog.active = true;
		btn.active = true;
		btnText.text = "OK";
		checkBtn.active = false;
		btn.transform.localScale = new Vector3(1f,1f,1f);
	}

	public virtual void ShowProgressDialog()
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false; 
		congratsLabel.active = false;
		msg.text = StringConstants.PROCESSING_REQUEST;
		msg.transform.localScale = new Vector3(48,48,1);
		dialog.active = true;
		// No button is shown, so this dialog stays up until another notification replaces it.
		btn.active = false; 
		checkBtn.active = false;		
		btn.transform.localScale = new Vector3(1f,1f,1f);
	}

	public virtual void ShowStatusDialog(Notification notification)
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		msg.transform.localScale = new Vector3(40,40,1);
		// The data must hold the text, a ';' and a flag. For example, "You won;1" shows "You won"
		// with the congrats sprite, and "Try again;0" shows it without.
		string messageData = (string)notification.data;
		// A message that itself holds ';' loses its tail after arr[0].
		string[] arr = messageData.Split(';');
		if(arr[1]=="1"){
			congratsLabel.active = true;
		}else{
			congratsLabel.active = false;
		}
		msg.text = arr[0];
		dialog.active = true;
		btn.active = true;
		btnText.text = "OK";
		checkBtn.active = false;
		btn.transform.localScale = new Vector3(1f,1f,1f);
	}	

	public virtual void ShowInternetDialog(Notification notification)
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		congratsLabel.active = false;
		HUD.active = false;
		msg.transform.localScale = new Vector3(40,40,1);
		msg.text = StringConstants.NETWORK_ERROR;
		dialog.active = true;
		btn.active = true;
		btnText.text = "OK";
		checkBtn.active = false;
		// The button is shown at 0.7 scale here and in the prize dialog, and at full scale in the
		// others.
		btn.transform.localScale = new Vector3(0.7f,0.7f,0.7f);		
	}
	
	public virtual void ShowPrizeRedemption(Notification notification)
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		// This is the only handler that arms the share-on-OK path and shows the share checkbox.
		shareFb = true;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		string messageData = (string)notification.data;
		msg.text = messageData;
		msg.transform.localScale = new Vector3(40,40,1);
		dialog.active = true;
		btn.active = true;
		congratsLabel.active = true;
		btnText.text = "OK";
		checkBtn.active = true;
		btn.transform.localScale = new Vector3(0.7f,0.7f,0.7f);		
	}
	
	public virtual void ShowContentsNotAvailable(Notification notification)
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		msg.transform.localScale = new Vector3(40,40,1);
		string messageData = (string)notification.data;
		msg.text = messageData;
		dialog.active = true;
		btn.active = true;
		btnText.text = "OK";
		congratsLabel.active = false;
		checkBtn.active = false;
		btn.transform.localScale = new Vector3(1f,1f,1f);		
	}
	
	public virtual void ShowResume(Notification notification)
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		msg.transform.localScale = new Vector3(40,40,1);
		string messageData = (string)notification.data;
		msg.text = messageData;
		dialog.active = true;
		btn.active = true;
		congratsLabel.active = false;
		btnText.text = "Resume";
		// The button's collider is turned on so it can be clicked with the "Resume" caption.
		btn.collider.enabled = true;
		checkBtn.active = false;		
		btn.transform.localScale = new Vector3(1f,1f,1f);		
	}	
	
	public virtual void ShowWaiting(Notification notification){
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		// The button is hidden and the window flag is left false. Taps in DropCoins are still
		// blocked, because its check `!isGameRunning || isAnyWindowOpen` is already true once
		// isGameRunning is false.
		HUDScript.isAnyWindowOpen = false;
		HUD.active = false;
		msg.transform.localScale = new Vector3(40,40,1);
		string messageData = (string)notification.data;
		msg.text = messageData;
		dialog.active = true;
		btn.active = false;
		congratsLabel.active = false;
		btnText.text = "Resume";
		btn.collider.enabled = true;
		checkBtn.active = false;		
		btn.transform.localScale = new Vector3(1f,1f,1f);
	}
	
	public virtual void ShowNoDailyChallenge(Notification notification)
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		shareFb = false;
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		msg.transform.localScale = new Vector3(40,40,1);
		string messageData = (string)notification.data;
		msg.text = messageData;
		dialog.active = true;
		btn.active = true;
		congratsLabel.active = false;
		btnText.text = "OK";
		btn.collider.enabled = true;
		checkBtn.active = false;		
		btn.transform.localScale = new Vector3(1f,1f,1f);
	}

	public virtual void PrizeRedeemPost()
	{
		// This acts only when the checkbox is ticked and a prize post is pending. With a valid
		// session it posts at once; otherwise it queues the post, asks for the pending-post timer
		// and starts a login. The pending post is cleared in both cases, so it is sent only once.
		if(checkBtn.isChecked)
		{
			FacebookWallPost fbPost = PrizeGenerationController.prizeRedeemFbPost;
			if(fbPost != null){
				if(FacebookHandler.IsSessionValid())
				{
					FacebookHandler.PostMessageWithExtras(fbPost.GetMsg() , fbPost.GetImgLink() , fbPost.GetCaption());
				}
				else
				{
					GameStateController.facebookPendingPost.Push(fbPost);
					NotificationCenter.DefaultCenter().PostNotification(this, "ScheduleTimerForPendingFbWallPost");
					FacebookHandler.Login();	
				}
				
				PrizeGenerationController.prizeRedeemFbPost = null;
			}					
		}
	}

	/// <summary>
	/// This posts the coin animation with the reward amount, waits one second, and then posts
	/// IncrementCoins with the same amount. Setting the reward to -1 afterwards makes DialogEvent's
	/// "&gt; 0" check skip it on later OK presses.
	/// </summary>
	public virtual IEnumerator PrizeRedeemCoinReward()
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "PlayCoinAddAnimation", GameStateController.prizeRedeemCoinReward);
		yield return new WaitForSeconds(1f);
		NotificationCenter.DefaultCenter().PostNotification(this, "IncrementCoins", GameStateController.prizeRedeemCoinReward);
		GameStateController.prizeRedeemCoinReward = -1;
	}
}
