/*
 * Handles clicks on the dialog's OK button by sending the follow-up notifications for whatever the
 * dialog left pending, then closing popups and showing any stored level-up.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogEvent : MonoBehaviour
{
	public virtual void OnClick()
	{
		String buttonClicked = gameObject.name;
			
		if(buttonClicked == "OkBtn")
		{
			// This flag makes OK quit the application. The steps below still run after the quit
			// call.
			if(JsonParser.haveCatchDone)
			{
				JsonParser.haveCatchDone = false;
				Application.Quit();
			}
			if(Dialog.shareFb)
			{
				Dialog.shareFb = false;
				NotificationCenter.DefaultCenter().PostNotification(this, "PrizeRedeemPost");
			}
			if(GameStateController.prizeRedeemCoinReward > 0)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "PrizeRedeemCoinReward");
			}
			NotificationCenter.DefaultCenter().PostNotification(this,"UpdateParticles");
			NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
			// ShowLevelUp is posted only when the stored string is non-empty, and that string is
			// passed along as its data.
			string level = PlayerPrefs.GetString(Constants.SHOW_LEVEL_UP, string.Empty);
			if(level != string.Empty)
			{
				NotificationCenter.DefaultCenter().PostNotification(this,"ShowLevelUp", level);	
			}
		}
	}
}
