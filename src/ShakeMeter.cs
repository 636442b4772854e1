/*
 * Tracks a shake meter from 0 to 1, seeded from the user's stored shake points. A strong device
 * jolt or a Shake notification fires a shake only when the meter is at least 0.35. A shake
 * vibrates the device, tweens the table and camera, and pushes every object tagged Coins, Prizes
 * or SpecialCoins, each scaled by meter + 0.3. After that the meter is emptied, saved and shown on
 * ShakeUI. GiantShake uses a strength from the notification without using up the meter.
 * IncrementShakeMultiplier fills it.
 */
using UnityEngine;

[System.Serializable]
public class ShakeMeter : MonoBehaviour
{
    public GameObject cam;
    public GameObject shake;
	public ShakeUI shakeUI;
    public GameStateController gameStateController;
    public Vector3 tableShakeEffect=new Vector3(0.2f,0.1f,0);
    public int coinForceY=250;
    public int coinForceZ=400;
    public int prizeForceY=250;
    public int prizeForceZ=400;
    public GameObject shakeParticle;
    /// <summary>
    /// Coins are looked up again on every ShakeCoins call, so coins spawned after Start are
    /// included.
    /// </summary>
    GameObject[] coinObjects;
    GameObject[] prizeObjects;
    GameObject[] specialCoinObjects;
    public float shakeMultiplier;
    /// <summary>
    /// Added to the meter in every effect, so even a meter of zero gives a 0.3-strength push.
    /// </summary>
    float extraShakeFactor=0.3f;
	
    public virtual void Start ()
    {
        coinObjects = GameObject.FindGameObjectsWithTag("Coins");
		NotificationCenter.DefaultCenter().AddObserver( this, "Shake" );
        NotificationCenter.DefaultCenter().AddObserver(this, "GiantShake");
		NotificationCenter.DefaultCenter().AddObserver( this, "IncrementShakeMultiplier" );	
        gameStateController=GameStateController.GetGameStateController();
        shakeMultiplier=gameStateController.GetUserStats().GetShakePoints();
        shakeUI=(ShakeUI)shake.GetComponent("ShakeUI");
        // ShakeUI is fetched through the shake object, so that object must carry a ShakeUI
        // component.
        shakeUI.UpdateShakeBar(shakeMultiplier);
    }
	
    public virtual void Update ()
    {
        // Input.acceleration is in g, so a squared magnitude above 7 means about 2.65 g. The check
        // only runs while the game is running and no window is open.
        if((GameStateController.isGameRunning==true) && (HUDScript.isAnyWindowOpen!=true) && (Input.acceleration.sqrMagnitude>7))
        Shake();
    }
	
	public virtual void Shake()
    {
        // A zero meter is reloaded from stored shake points before the threshold check.
        if(shakeMultiplier==0)
        shakeMultiplier=gameStateController.GetUserStats().GetShakePoints();
     
		// A full meter (1 or more) counts one shake toward the daily challenge.
		if(DailyChallengeController.GetDailyChallengeController().IsChallengeAvailable()){
	        if(shakeMultiplier>=1)
			DailyChallengeController.GetDailyChallengeController().UpdateDailyChallengeStatus(Constants.TASK_TYPE_SHAKE_METER, Constants.NO_ITEM_TYPE,1);
		}
		
        // The 0.35 threshold matches ShakeUI's first tier, where its sound and particle switch on.
        if(shakeMultiplier>=0.35f)
        {
            Handheld.Vibrate();
            ShakeTable();
            ShakeCamera();
            ShakeCoins();
            ShakePrizes();
            ShakeSpecialCoin();
            shakeParticle.active=false;
            // The reset comes after the effects because they read shakeMultiplier. For example, a
            // meter of 1 pushes coins with (0, 325, 520), and only then is the meter emptied.
            shakeMultiplier=0;
            gameStateController.UpdateShakePoints(shakeMultiplier);
            shakeUI.UpdateShakeBar(shakeMultiplier);
			//Send Notification to AppEngage
			AppEngagePlugin.completeAction ("use");
        }
    }

    public virtual void GiantShake(Notification notification)
    {
        // The meter is swapped for the notification's strength and restored afterwards, so a giant
        // shake does not spend stored points.
        var temp=shakeMultiplier;
        shakeMultiplier=System.Convert.ToSingle(notification.data);
        Handheld.Vibrate();
        ShakeTable();
        ShakeCamera();
        ShakeCoins();
        ShakePrizes();
        ShakeSpecialCoin();
        Handheld.Vibrate();
        shakeMultiplier=temp;
    }
	
    void ShakeCamera ()
    {
        // With meter 1, the shake amount is (0.2, 0.1, 0)×1.3 = (0.26, 0.13, 0) for 0.5 seconds.
        iTween.ShakePosition(cam, tableShakeEffect*(shakeMultiplier+extraShakeFactor), 0.5f);
    }
	
    void ShakeTable ()
    {
        iTween.ShakePosition(gameObject, tableShakeEffect*(shakeMultiplier+extraShakeFactor), 0.5f);
    }
	
    void ShakeCoins ()
    {
       
		coinObjects = GameObject.FindGameObjectsWithTag("Coins");
        int count;
        int i = 0;
        GameObject[] coins = coinObjects;
        count = coins.Length;

        while(i < count)
        {
            coins[i].rigidbody.AddForce(new Vector3(0, coinForceY, coinForceZ)*(shakeMultiplier+extraShakeFactor));
            i++;
        }
    }
    void ShakePrizes ()
    {
        prizeObjects = GameObject.FindGameObjectsWithTag("Prizes");
        int count;
        int i = 0;
        GameObject[] prizes = prizeObjects;
        count = prizes.Length;
        while(i < count)
        {
            prizes[i].rigidbody.AddForce(new Vector3(0, prizeForceY, prizeForceZ)*(shakeMultiplier+extraShakeFactor));
            i++;
        }
    }
    void ShakeSpecialCoin ()
    {
        specialCoinObjects = GameObject.FindGameObjectsWithTag("SpecialCoins");
        int count;
        int i = 0;
        GameObject[] specialCoins = specialCoinObjects;
        count = specialCoins.Length;
        while(i < count)
        {
            // Special coins reuse the prize forces rather than the coin forces.
            specialCoins[i].rigidbody.AddForce(new Vector3(0, prizeForceY, prizeForceZ)*(shakeMultiplier+extraShakeFactor));
            i++;
        }
    }

	public virtual void IncrementShakeMultiplier (Notification notification)
    {
		int powerupCount = System.Convert.ToInt32(notification.data);
		if(shakeMultiplier<1) //Do not increment more when shake multiplier is already one
		{
			// Each item adds 1/50. For example, 0.4 with 10 items gives 0.6, while 40 items would
			// give 1.2, which is clamped to 1.
			shakeMultiplier+=(powerupCount/50.0f); //For 50 number of Items of the type bulldozer increment 50% of shake multiplier, So for one item increment is 1% of shake Multiplier
			if(shakeMultiplier>1)
			shakeMultiplier=1;
			
			gameStateController.UpdateShakePoints(shakeMultiplier);
			shakeUI.UpdateShakeBar(shakeMultiplier);
		}
    }
}
