/*
 * Plays one of seven clips on the component's single AudioSource when the matching notification
 * arrives. Each name passed to AddObserver matches a handler below. Every handler does nothing
 * when its clip is unset or the SOUND preference is off; the preference defaults to on.
 */
using UnityEngine;

[System.Serializable]
public class SoundController : MonoBehaviour
{
    public AudioClip redeemSound;
    public AudioClip levelUpSound;
    public AudioClip timerSound;
    public AudioClip showerSound;
    public AudioClip giantSound;
    public AudioClip inAppSuccessSound;
    public AudioClip wallSound;
	
    public virtual void Start ()
    {
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayRedeemSound");
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayLevelUpSound");
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayTimerSound");
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayShowerSound");
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayGiantSound");
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayInAppSound");
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayWallSound");
    }
	
    public virtual void PlayWallSound ()
    {
        // Every handler follows the same pattern: check the clip, check the preference, assign,
        // then play.
        if(wallSound != null)
        {
            if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
               // All handlers share one source, so a new sound replaces and cuts off whichever one
               // was playing.
               audio.clip=wallSound;
               audio.Play();
            }
        }
		
    }
	
	public virtual void PlayInAppSound ()
    {
        if(inAppSuccessSound != null)
        {
            if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
               audio.clip=inAppSuccessSound;
               audio.Play();
            }
        }
    }
	
	public virtual void PlayRedeemSound ()
    {
        if(redeemSound != null)
        {
            if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
               audio.clip=redeemSound;
               audio.Play();
            }
        }
    }
	
	public virtual void PlayLevelUpSound ()
    {
        if(levelUpSound != null)
        {
            if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
               audio.clip=levelUpSound;
               audio.Play();
            }
        }
    }
	
	public virtual void PlayTimerSound ()
    {
        if(timerSound != null)
        {
            if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
                audio.clip=timerSound;
                audio.Play();
            }
        }
    }
	
	public virtual void PlayShowerSound ()
    {
         if(showerSound != null)
        {
            if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
               audio.clip=showerSound;
               audio.Play();
            }
        }
    }
    public virtual void PlayGiantSound ()
    {
        if(giantSound != null)
        {
            if(PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
               audio.clip=giantSound;
               audio.Play();
            }
        }
    }
}
