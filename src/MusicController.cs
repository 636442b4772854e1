/*
 * Plays a welcome clip and then looping background music in response to notifications, and stops
 * both on StopMusic. The welcome clip is gated by the SOUND preference and the background music by
 * the MUSIC preference, and both default to on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MusicController : MonoBehaviour
{
    public AudioClip backgroundMusic;
    public AudioClip welcomeMusic;
    AudioSource _audio;
	
    public virtual void Awake ()
    {
        // Caches the AudioSource so the handlers below share one source.
        _audio = audio;
    }
	
    public virtual void Start ()
    {
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayBackgroundMusic");
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayWelcomeMusic");
        NotificationCenter.DefaultCenter().AddObserver(this, "StopMusic");
    } 
    public virtual void PlayBackgroundMusic ()
    {
        if((backgroundMusic != null) && (PlayerPrefs.GetInt(Constants.MUSIC, 1) == 1))
        {
            // Checks immediately and then every 45 seconds. PlyaBGMusic restarts the clip only
            // when nothing is playing, so a finished track resumes within 45 seconds.
            InvokeRepeating("PlyaBGMusic", 0, 45);
        }
    }
	
	public virtual IEnumerator PlayWelcomeMusic ()
    {
        if((welcomeMusic != null) && (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1))
        {
            yield return(new WaitForSeconds(0.2f));
            _audio.PlayOneShot(welcomeMusic);
            yield return(new WaitForSeconds(2.5f));
        }
        // Background music still starts when the welcome clip is skipped.
        PlayBackgroundMusic();
    }
	
	public virtual void StopMusic ()
    {
        _audio.Stop();
        // Without cancelling, the repeating check would restart the music on its next tick.
        CancelInvoke("PlyaBGMusic");
    }
	
	void PlyaBGMusic ()
    {
        if(_audio.isPlaying==false)
        {
            _audio.clip=backgroundMusic;
            _audio.Play();
        }
    }

}
