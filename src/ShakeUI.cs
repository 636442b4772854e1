/*
 * Draws the shake meter. One of four filled sprites is chosen by tier, brought forward by depth,
 * and filled to the meter value. A sound plays when the meter first crosses 0.35, and the button
 * clip is swapped per tier. UpdateParticles, also run on its notification, turns the shake,
 * wall-coin and challenge particles on only while the game is running and their conditions hold.
 */
using UnityEngine;

[System.Serializable]
public class ShakeUI : MonoBehaviour
{
    public UIButtonSound uiButtonSound;
    public AudioClip[] audioClips;
    public float shakePoints;
    /// <summary>
    /// visibleSprite indexes this array up to 3, so it needs at least four entries.
    /// </summary>
    public UIFilledSprite[] shakeSprite=new UIFilledSprite[4];
    UserStats userStats;
    public GameObject shakeParticle;
    public GameObject WallParticles;
    public GameObject challengeParticle;
    int visibleSprite;
	
    public virtual void Start ()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "UpdateParticles");
        // userStats is fetched after a one-second delay. UpdateParticles also fetches it again
        // itself.
        Invoke("UpdateReference",1.0f);
    }

    public virtual void UpdateShakeBar (float shakePoints)
    {
        // The old value is kept so the sound plays only on an upward crossing: 0.3 to 0.4 plays
        // it, but 0.4 to 0.5 does not.
        float previousShakePoints = this.shakePoints;
        this.shakePoints = shakePoints;	
        if(PlayerPrefs.GetInt(Constants.SOUND, 1)==1)
        {
            if(previousShakePoints<0.35f && this.shakePoints >=0.35f)
            audio.Play();
        }
		
        // Mapping, in the sound clips' tiers: below 0.35 uses sprite 0, below 0.65 uses 1, below 1
        // uses 2, and a full meter uses 3. For example, 0.5 selects sprite 1.
        if(shakePoints<0.35f)
        visibleSprite=0;
        else if(shakePoints<0.65f)
        visibleSprite=1;
        else if(shakePoints<1.0f)
        visibleSprite=2;
        else
        visibleSprite=3;
		
        // Every sprite is pushed back to depth -2, so only the chosen one, at depth 2, shows in
        // front.
        for(int i = 0; i < shakeSprite.Length; i++)
        shakeSprite[i].depth=-2;
		
        if((visibleSprite>0) && GameStateController.isGameRunning)
        shakeParticle.active=true;
		
        shakeSprite[visibleSprite].depth=2;
        // The fill is the raw meter value, so a meter of 0.5 shows sprite 1 half filled.
        shakeSprite[visibleSprite].fillAmount=shakePoints;
        UpdateParticles();
        UpdateSoundClips();
    }
	
    /// <summary>
    /// audioClips needs at least three entries. Below 0.35 the button gets no clip.
    /// </summary>
    public virtual void UpdateSoundClips ()
    {
        if((shakePoints >=0.35f) && (shakePoints<0.65f))
        {
            uiButtonSound.audioClip=audioClips[0];
        }
        else if((shakePoints>=0.65f)&&(shakePoints < 1.0f))
        {
            uiButtonSound.audioClip=audioClips[1];
        }
        else if(shakePoints>=1.0f)
        {
            uiButtonSound.audioClip=audioClips[2];
        }
        else 
        {
            uiButtonSound.audioClip=null;
        }
    }
    public virtual void UpdateParticles ()
    {
        Debug.Log("In Update Particles");
        userStats=GameStateController.GetGameStateController().GetUserStats();
        DailyChallengeController dcs = DailyChallengeController.GetDailyChallengeController();
        if(shakePoints>=0.35f && GameStateController.isGameRunning)
        shakeParticle.active=true;
        else
        shakeParticle.active=false;
		
        if(userStats.GetWallCoinCount()>0 && GameStateController.isGameRunning)
        WallParticles.active=true;
        else
        WallParticles.active=false;
		
        // The challenge particle needs IsChallengeCompleted to return exactly 1.
        if(dcs.IsChallengeAvailable() && dcs.GetDailyChallenge().IsChallengeCompleted()==1 && GameStateController.isGameRunning)
        {
            challengeParticle.active=true;
        }
        else
        challengeParticle.active=false;
    }
	
    public virtual void UpdateReference ()
    {
        userStats=GameStateController.GetGameStateController().GetUserStats();
    }
}
