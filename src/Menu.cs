/*
 * Drives the settings menu: the music, sound effect and push notification toggles, the info panel,
 * the login button and the feedback mail. Start subscribes to notifications whose names match this
 * class's public methods. It then loads the three flags from PlayerPrefs and shows the matching on
 * or off sprites. Each toggle flips its flag between 0 and 1, writes it back at once and refreshes
 * its sprites; the music toggle also posts StopMusic or PlayBackgroundMusic. MenuEvents posts most
 * of these notifications from button taps.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour 
{
    public UISprite musicBtnOn;
    public UISprite musicBtnOff;
    public UISprite sfxBtnOn;
    public UISprite sfxBtnOff;
    public UISprite pushNotificationBtnOn;
    public UISprite pushNotificationBtnOff;
    public UIImageButton fbLoginBtn;
    public UIImageButton specialCoinBtn;
    public UIPanel infoPanel;
    /// <summary>
    /// Each flag means on at 1 and off at 0. Start overwrites the inspector values from
    /// PlayerPrefs.
    /// </summary>
    public int music = 1;
    public int sfx = 1;
    public int pushNotification = 1;

    
    public virtual void Start () 
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"FacebookDefaults");
        NotificationCenter.DefaultCenter().AddObserver(this,"toggleSoundSettings");
        NotificationCenter.DefaultCenter().AddObserver(this,"toggleMusicSettings");
        NotificationCenter.DefaultCenter().AddObserver(this,"toggleNotificationSettings");
        NotificationCenter.DefaultCenter().AddObserver(this,"SendFeedback");
        NotificationCenter.DefaultCenter().AddObserver(this,"ShowOffers");
        NotificationCenter.DefaultCenter().AddObserver(this,"FacebookLogin");
        NotificationCenter.DefaultCenter().AddObserver(this,"PostOnFbWall");
        NotificationCenter.DefaultCenter().AddObserver(this,"CloseInfo");
        NotificationCenter.DefaultCenter().AddObserver(this,"ShowInfo");

        // A default of 1 means that on a first run, with nothing saved, all three settings start
        // on.
        this.music = PlayerPrefs.GetInt(Constants.MUSIC ,1);
        this.sfx = PlayerPrefs.GetInt(Constants.SOUND,1);
        this.pushNotification = PlayerPrefs.GetInt(Constants.PUSH_NOTIFICATION,1);
        this.updateMusicUI();
        this.updatePushNotificationUI();
        this.updateSFXUI();
    }

    
    /// <summary>
    /// Writes all three keys but leaves the fields and sprites unchanged, so the menu keeps showing
    /// the old state until Start runs again.
    /// </summary>
    public virtual void saveSettings (int sound, int music, int notifications) 
    {
        PlayerPrefs.SetInt(Constants.SOUND,sound);
        PlayerPrefs.SetInt(Constants.MUSIC,music);
        PlayerPrefs.SetInt(Constants.PUSH_NOTIFICATION,notifications);
    }

    
    public virtual void toggleSoundSettings () 
    {
        // 1 - x swaps 1 and 0. A stored value outside those two, such as 2, becomes -1, and
        // updateSFXUI shows -1 as off.
        this.sfx  = 1 - this.sfx;
        PlayerPrefs.SetInt(Constants.SOUND,sfx);
        this.updateSFXUI();
    }

    
    public virtual void toggleMusicSettings () 
    {
        this.music  = 1 - this.music;
        PlayerPrefs.SetInt(Constants.MUSIC,music);
        this.updateMusicUI();

        // Only 0 and 1 post a notification, so any other value leaves the music as it is.
        if(music == 0)
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"StopMusic");
        }
        else if(music == 1)
        {
            NotificationCenter.DefaultCenter().PostNotification(this,"PlayBackgroundMusic");
        }
    }

    
    public virtual void toggleNotificationSettings () 
    {
        this.pushNotification  = 1 - this.pushNotification;
        PlayerPrefs.SetInt(Constants.PUSH_NOTIFICATION,pushNotification);
        this.updatePushNotificationUI();
    }

    
    /// <summary>
    /// Exactly one sprite of the pair is active, and any value but 1 counts as off. updateMusicUI
    /// and updatePushNotificationUI follow the same rule.
    /// </summary>
    public virtual void updateSFXUI () 
    {
        if(this.sfx == 1)
        {
            this.sfxBtnOn.active = true;
            this.sfxBtnOff.active = false;
        }
        else
        {
            this.sfxBtnOn.active = false;
            this.sfxBtnOff.active = true;
        }
    }

    
    public virtual void updateMusicUI () 
    {
        if(this.music == 1)
        {
            this.musicBtnOn.active = true;
            this.musicBtnOff.active = false;
        }
        else
        {
            this.musicBtnOn.active = false;
            this.musicBtnOff.active = true;
        }
    }

    
    public virtual void updatePushNotificationUI () 
    {
        if(this.pushNotification == 1)
        {
            this.pushNotificationBtnOn.active = true;
            this.pushNotificationBtnOff.active = false;
        }
        else
        {
            this.pushNotificationBtnOn.active = false;
            this.pushNotificationBtnOff.active = true;
        }
    }

    
    /// <summary>
    /// The login button is shown first, and FacebookDefaults then hides it again when a session is
    /// valid. The button therefore stays visible only for a logged-out player.
    /// </summary>
    public virtual void CloseInfo () 
    {
        this.fbLoginBtn.active = true;
        this.infoPanel.active = false;
        this.FacebookDefaults();
    }

    
    public virtual void ShowInfo () 
    {
        this.infoPanel.active = true;
        this.fbLoginBtn.active = false;
    }

    
    public virtual void ShowOffers () 
    {
        
    }

    
    /// <summary>
    /// A login starts only when no session is valid, so a repeat tap while logged in does nothing.
    /// </summary>
    public virtual void FacebookLogin () 
    {
        if(!FacebookHandler.IsSessionValid())
        {
            FacebookHandler.Login();
        }
    }

    
    public virtual void FacebookDefaults () 
    {
        if(FacebookHandler.IsSessionValid())
        {
            this.fbLoginBtn.active = false;
            // With the login button hidden, the coin button moves to x = 0 and keeps its y and z.
            this.specialCoinBtn.transform.localPosition = new Vector3(0,this.specialCoinBtn.transform.localPosition.y,this.specialCoinBtn.transform.localPosition.z);
        }
    }

    
    /// <summary>
    /// Builds a mailto link with a subject and body percent-encoded by hand, where %0A stands for a
    /// line break and %20 for a space, and opens it through Application.OpenURL.
    /// </summary>
    public virtual void SendFeedback () 
    {
        string iosVersion = "%0AOS%20Version%3A%20"+iPhoneSettings.systemVersion.Trim();
        // PlayerPrefs.GetString returns an empty string when the key is absent, so the device id
        // line then ends with no id.
        string deviceID = "%0ADevice%20ID%3A%20"+PlayerPrefs.GetString("dId");
        string deviceType = "%0ADevice%20Type%3A%20";
        string mailSubject = "Carnival%20Coin%20Dozer%20%7C%20Feedback";
        // Any device type other than ANDROID or IPAD is labelled iPhone/iPod.
        int deviceTypeValue = Utility.GetDeviceType();
        if(deviceTypeValue == Constants.ANDROID)
        {
            deviceType = deviceType + "Android";
        }
        else if(deviceTypeValue == Constants.IPAD)
        {
            deviceType = deviceType + "iPad";
        }
        else
        {
            deviceType = deviceType + "iPhone/iPod";
        }

        Application.OpenURL("mailto:support@gamestudio.example?subject="+mailSubject+"&body=%0A%0A%0A%0A%0APlease%20don%27t%20delete%20below%3A"+deviceID+deviceType+iosVersion);
    }
}
