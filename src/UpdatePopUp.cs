/*
 * Shows an update prompt whose notification data is the store URL. The optional form shows both
 * buttons at x ±120. The forced form hides No and centres Yes at x 0. No closes the popup, sets
 * LoadLevel and posts LoadGameScene. Yes clears LoadLevel, opens the stored URL and quits the
 * application.
 */
using UnityEngine;

[System.Serializable]
public class UpdatePopUp : MonoBehaviour
{
    public UIPanel popup;
    public UIImageButton yesBtn;
    public UIImageButton noBtn;
    public string URL;
	
    public virtual void Start ()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"ShowUpdatePopup");
        NotificationCenter.DefaultCenter().AddObserver(this,"ShowUpdatePopupForce");
        NotificationCenter.DefaultCenter().AddObserver(this,"HideUpdatePopup");
        NotificationCenter.DefaultCenter().AddObserver(this,"OpenItune");
    }
	
    public virtual void ShowUpdatePopup (Notification notification)
    {
        // The cast throws if the data is not a string.
        URL=(string)notification.data;
        popup.active=true;
        yesBtn.active=true;
        noBtn.active=true;
			
        Vector3 buttonPosition=yesBtn.transform.localPosition;
        buttonPosition.x=120;
        yesBtn.transform.localPosition=buttonPosition;
			
        buttonPosition=noBtn.transform.localPosition;
        buttonPosition.x=-120;
        noBtn.transform.localPosition=buttonPosition;
    }
	
    public virtual void ShowUpdatePopupForce (Notification notification)
    {
        URL=(string)notification.data;
        popup.active=true;
        yesBtn.active=true;
        // With No hidden, opening the URL and quitting is the only way out of the forced prompt.
        noBtn.active=false;
        Vector3 buttonPosition=yesBtn.transform.localPosition;
        buttonPosition.x=0;
        yesBtn.transform.localPosition=buttonPosition;
    }
	
    public virtual void HideUpdatePopup ()
    {
        Debug.Log("Hide Popup");
        popup.active=false;
        Constants.LoadLevel=true;
        NotificationCenter.DefaultCenter().PostNotification(this,"LoadGameScene");
    }
	
    public virtual void OpenItune ()
    {
        popup.active=false;
        Constants.LoadLevel=false;
        Application.OpenURL(URL);
        // The application quits straight after handing the URL to the system.
        Application.Quit();
    }
}
