/*
 * Turns taps on the table into coin drops taken from the pools, with a limit on rapid drops that
 * refills over time. Stars show how many drops are left. Each Update first refills the limit,
 * redraws the stars and then handles a tap. A tap only drops a coin inside the drop zone, while
 * the game runs with no window open, and when coins and drop allowance remain. A timer event calls
 * SetAutoRotationOfCoinsInY, which adjusts the spin passed to new coins from the basket and gutter
 * counts that BasicCoinEvents collects.
 */
using System;
using UnityEngine;

[Serializable]
public class DropCoins : MonoBehaviour{
	
	public float coinDropXLimit = 2.8f;
	/// <summary>
	/// Taps must land at z below this value. Taps a little in front of it are snapped just behind
	/// it.
	/// </summary>
	public float coinDropZLimit = -2.8f;
	public float coinDropYLimit = 5f;
	private GameObject coinObject = null;
	private GameObject tapGameObject;
	private GameStateController gameStateController;
	private SpecialCoinGenerationController specialCoinController;
	public float heightOffset = 1.3f;
	public int maxCoinDrop = 4;
	/// <summary>
	/// This is the number of drops allowed right now. Each drop takes one, the refill in Update
	/// adds one up to maxCoinDrop, and CoinUpdate shows it as stars.
	/// </summary>
	public int coinsDropLimit = 4;
	public float coinsTopUpTime = 2.0f;
	private float coinsNextTopUpTime;
	/// <summary>
	/// This counts the gold coins placed since the last silver coin, starting at 1.
	/// </summary>
	int count = 1;
	public UISprite[] starsArray = new UISprite[4];
	public float autoRotationY=10;
	public float minAutoRotationY=10;
	public float maxAutoRotationY=40;
	
	public virtual void Start(){
		if(tapGameObject == null)
			tapGameObject = GameObject.Find("TapArea");
		gameStateController = GameStateController.GetGameStateController();
		TimerController timerController = TimerController.GetTimerController();
		timerController.RegisterEvent(new TimeEvent(this, "SetAutoRotationOfCoinsInY", true, 18));
	}
			
	public virtual void Update(){
		// Each drop sets a 2 s wait. After that, one drop comes back every 0.2 s. For example,
		// dropping 4 coins at t=0 gives the limit back as 1 at t≈2.0, then 2 at t≈2.2, and so on
		// up to 4. Each tick also resets the stacked drop height.
		if(Time.time > coinsNextTopUpTime){
			if(this.coinsDropLimit < this.maxCoinDrop){
				this.coinsDropLimit++;
				this.coinsTopUpTime = 0.2f;	
			}
			heightOffset = 1.3f;
			coinsNextTopUpTime = Time.time + coinsTopUpTime;
		}
		
		CoinUpdate();
		
		if(!GameStateController.isGameRunning || HUDScript.isAnyWindowOpen)
			return;
		if (Input.GetButtonDown("Fire1")) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray.origin, ray.direction * 20, out hit))
			{
				Vector3 collisionAt = hit.point;
				// For example, a hit at z=-1 becomes -2.805, which passes the zone test below.
				if(collisionAt.z > this.coinDropZLimit && collisionAt.z < this.coinDropZLimit + 3f)
				{
					collisionAt.z = this.coinDropZLimit - 0.005f;
				}				
				
				// The drop height by x; the lift of earlier drops since the last refill stays.
				if(collisionAt.x > -2f && collisionAt.x < 2f){
					heightOffset = Math.Max(heightOffset, 2.8f);
				}else{
					heightOffset = Math.Max(heightOffset, 2.2f);
				}
				
				
				
				if(collisionAt.z < this.coinDropZLimit &&
				   collisionAt.y < this.coinDropYLimit &&
				   collisionAt.x > - this.coinDropXLimit && 
				   collisionAt.x < this.coinDropXLimit)
				{
					// For center taps right after a reset, the lift goes 2.8, then 2.95, then 3.1,
					// because each drop adds 0.15 on top of the minimum.
					collisionAt.y += heightOffset;
					heightOffset+= 0.15f;
					
//Cleaning TapArea
					if(GameStateController.isTapAreaVisible)
						NotificationCenter.DefaultCenter().PostNotification(this, "DestroyTapArea");
 					
					// If the controller is missing, it is fetched again and this tap is dropped
					// without placing a coin.
					if(gameStateController== null)
					{
						gameStateController = GameStateController.GetGameStateController();
						return;
					}
 					
						
					if(gameStateController.GetCoins() > 0 )
					{
						// With coins but no drop allowance left, the tap does nothing.
						if(this.coinsDropLimit > 0){
							PlaceCoin(collisionAt);// 
							this.coinsDropLimit--;
							this.coinsTopUpTime = 2.0f;
							coinsNextTopUpTime = Time.time + coinsTopUpTime;
						}
					}else if(gameStateController.GetCoins() <= 0)
					{
						// With no coins left, the tap hides the arrows and opens CoinBank's
						// empty-bank popup instead of dropping a coin.
						NotificationCenter.DefaultCenter().PostNotification(this, "HideArrows");
						NotificationCenter.DefaultCenter().PostNotification(this,"ShowCoinPopup");//display pop up, if no coin left
					}			
				}
			}
		}
	}	
	
	//=== code to generate coin from coinpool ====
	public virtual void PlaceCoin(Vector3 point)
	//==========================================
	{
		UserStats userStats = gameStateController.GetUserStats();
		int silverCoinGenerationRate = userStats.GetBasicToSilverRate();
		// A rate of -1 turns silver coins off. With rate 5, drops one to four are gold (count goes
		// from 1 up to 5) and the fifth is silver, which resets count to 1. Either way one coin is
		// taken from the player.
		if(silverCoinGenerationRate != -1){
			if(count == silverCoinGenerationRate){
				if(specialCoinController == null)
					specialCoinController = SpecialCoinGenerationController.GetSpecialCoinGenerationController();
				GameObject silverObject = specialCoinController.GetSpecialCoinFromPool(Constants.SILVER_COIN); // generate a silver coin from coinpool
				silverObject.transform.position = point;
				silverObject.transform.eulerAngles = new Vector3(270, 0, 0);
				count = 1;
				
			}else{
				coinObject = gameStateController.GetCoinFromPool(autoRotationY); // generate a gold coin from coinpool
				coinObject.transform.position = point;
				count = count+1;
			}
		}else{
			coinObject = gameStateController.GetCoinFromPool(autoRotationY); // generate a gold coin from coinpool
			coinObject.transform.position = point;
			
		}
		
		
		gameStateController.DecrementCoins(1);
	}// PlaceCoin
	
	/// <summary>
	/// Stars below the drop limit get depth 2 and the rest get -2. maxCoinDrop must not exceed
	/// starsArray.Length.
	/// </summary>
	public virtual void CoinUpdate()
	{
		for(int i=0;i<coinsDropLimit;i++)
		{
			this.starsArray[i].depth = 2;
		}
		for(int k=coinsDropLimit;k<this.starsArray.Length;k++)
		{
			this.starsArray[k].depth = -2;
		}
		
	}
	
	public virtual void SetAutoRotationOfCoinsInY(){
		int userLevel = gameStateController.GetUserStats().GetLevel();
		// At level 5 or below it returns before resetting the counters, so the counts keep
		// building up.
		if(userLevel<=5){
						
			if(Constants.DEBUG){Debug.Log("Level is less than 5 no rotation applied.");	}
			return;
		}
		double factor=1;
		float basketCoin = gameStateController.GetBasketCoins();
		float leftGutter= gameStateController.GetLeftGutterCoins();
		float rightGutter = gameStateController.GetRightGutterCoins();
		float bothGuttersCoins = leftGutter+rightGutter;
		
		// For example, basket 6 and gutters 3 give a factor of 2, so a spin of 10 becomes 20.
		// Basket 4 alone also gives 2. Gutters 5 alone give 0.5, so 10 becomes 5 and is then
		// raised to the minimum of 10.
		if(bothGuttersCoins>0 && basketCoin>0){
			factor=basketCoin/bothGuttersCoins;
		}else if(basketCoin>0){
			factor=basketCoin/2;
		}else if(bothGuttersCoins>0){
			factor=bothGuttersCoins/10;
		}
		if(factor==0){
			factor=1;
		}
		
		// The factor scales the current value, so changes compound across calls within the 10 to
		// 40 range.
		autoRotationY = (float)(autoRotationY * factor);
		if(autoRotationY < minAutoRotationY){
			autoRotationY = minAutoRotationY;
		}
		
		if(autoRotationY > maxAutoRotationY){
			autoRotationY = maxAutoRotationY;
		}
				
		
		gameStateController.SetBasketCoins(0);
		gameStateController.SetLeftGutterCoins(0);
		gameStateController.SetRightGutterCoins(0);
	}
}
