/*
 * Shows a rate-the-app prompt when notified, pausing the game and hiding the HUD. Yes opens a
 * store link chosen by device type and game type, records that rating is done, and cancels the
 * rate timer. No only closes the prompt. HideRateAppDialog undoes the pause and the HUD changes.
 */
using UnityEngine;

[System.Serializable]
public class RateAppDialog : MonoBehaviour
{
    public UIPanel rateAppDialog;
    public UILabel message;
    public UIPanel Hud;
	
    public virtual void Start ()
    {
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowRateAppDialog");
		NotificationCenter.DefaultCenter().AddObserver(this, "RateAppDialogYes");
        NotificationCenter.DefaultCenter().AddObserver(this, "RateAppDialogNo");
    }
	
	public virtual void ShowRateAppDialog ()
    {
        // Other popups are closed and the flags are set before UpdateParticles is posted, so
        // particle visibility sees the game as paused.
        NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
       	GameStateController.isGameRunning = false;
       	HUDScript.isAnyWindowOpen = true;
       	NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
        Hud.active = false;
        // The message text comes from the rate-app model each time, so it is current on every
        // showing.
        message.text = GameStateController.GetGameStateController().GetRateAppModal().GetRateAppMessage();
        rateAppDialog.active = true;
    }
	
	public virtual void HideRateAppDialog ()
    {
        // The guard keeps a second hide from resuming the game when the dialog was never open.
        if (rateAppDialog.active)
        {
       		GameStateController.isGameRunning = true;
       		HUDScript.isAnyWindowOpen = false;
            rateAppDialog.active = false;
            Hud.active = true;
            NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
            NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
        }
    }
	
    public virtual void RateAppDialogYes ()
    {
        // iPhone opens GetAppLink for "coindozer" and GetAppLink2 for "coindozer2". iPad opens the
        // HD links for "coindozerhd" and "coindozerhd2". Android opens GetAppLink or GetAppLinkHD.
        // Any other combination opens nothing.
        if (Utility.GetDeviceType() == Constants.IPHONE)
        {
            if ("coindozer".Equals(Utility.GetGameType())){
                Application.OpenURL(GameStateController.GetGameStateController().GetRateAppModal().GetAppLink());
            }else if("coindozer2".Equals(Utility.GetGameType())){
                Application.OpenURL(GameStateController.GetGameStateController().GetRateAppModal().GetAppLink2());
            }
        }
        else if (Utility.GetDeviceType() == Constants.IPAD)
        {
            if ("coindozerhd".Equals(Utility.GetGameType())){
                Application.OpenURL(GameStateController.GetGameStateController().GetRateAppModal().GetAppLinkHD());
            }else if("coindozerhd2".Equals(Utility.GetGameType())){
                Application.OpenURL(GameStateController.GetGameStateController().GetRateAppModal().GetAppLinkHD2());
            }
        }
        else if (Utility.GetDeviceType() == Constants.ANDROID)
        if ("coindozer".Equals(Utility.GetGameType())){
            Application.OpenURL(GameStateController.GetGameStateController().GetRateAppModal().GetAppLink());
        }else if("coindozerhd".Equals(Utility.GetGameType())){
            Application.OpenURL(GameStateController.GetGameStateController().GetRateAppModal().GetAppLinkHD());
        }

        // The prompt is marked done and its timer unscheduled even when no link matched.
        PlayerPrefs.SetInt(Constants.RATE_APP_DONE, 1);
        GameStateController.GetGameStateController().UnScheduleRateAppTimer();
        HideRateAppDialog();
    }
	
    public virtual void RateAppDialogNo ()
    {
        HideRateAppDialog();		
    }	
}
