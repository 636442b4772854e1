/*
 * Turns a tap on a menu button into notifications, chosen by the name of the GameObject this
 * script sits on. A name that matches no branch does nothing.
 */
using UnityEngine;

[System.Serializable]
public class MenuEvents : MonoBehaviour 
{
    
	/// <summary>
	/// A click is forwarded unchanged to OnTap.
	/// </summary>
	public virtual void  OnClick (){
	
	    OnTap();
	}

    
    public virtual void OnTap () 
    {
        string name = transform.gameObject.name;

        if(name == "close-btn")
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
        }
        else if(name == "support")
        {
            // Popups close before the feedback mail opens.
            NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
            NotificationCenter.DefaultCenter().PostNotification(this,"SendFeedback");
        }
        else if(name == "backBtn")
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"CloseInfo");
        }
        else if(name == "BtnMusic")
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"toggleMusicSettings");
        }
        else if(name == "BtnPN")
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"toggleNotificationSettings");
        }
        else if(name == "BtnSFX")
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"toggleSoundSettings");
        }
        else if(name == "BtnSpecialCoinInfo")
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"ShowInfo");
        }
        else if(name == "BtnFB")
        {
            // With no network, no login is tried: popups close and the internet dialog is
            // requested instead.
            if(iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable)
            {
                NotificationCenter.DefaultCenter().PostNotification(this,"FacebookLogin");
                // Checked right after FacebookLogin is posted. Popups close only if the session is
                // still not valid; with a valid session they stay open.
                if(!FacebookHandler.IsSessionValid())
                {
                    NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
                }
            } 
            else 
            {
                NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
                NotificationCenter.DefaultCenter().PostNotification(this,"ShowInternetDialog");
            }
        }
    }
}
