using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The player's state for the whole game: created on first use and kept across scene loads, filled
/// by JsonParser from the stored game state, with coin and XP changes shown on the HUD at once.
/// </summary>
[Serializable]
public class GameStateController : MonoBehaviour
{
	[NonSerialized]
	public static bool isGameRunning = true;
	[NonSerialized]
	public static bool isTapAreaVisible = false;
	/// <summary>
	/// Coins a prize or challenge reward pays when its dialog closes; -1 when none is pending.
	/// </summary>
	[NonSerialized]
	public static int prizeRedeemCoinReward = -1;
	[NonSerialized]
	public static Array facebookPendingPost = new Array();
	[NonSerialized]
	public static int deltaServerTime = 0;
	[NonSerialized]
	private static GameStateController gameStateController = null;

	private GameState gameState = new GameState();
	private UserStats userStats = new UserStats();
	private int basketCoins;
	private int leftGutterCoins;
	private int rightGutterCoins;
	private bool isBucketCoinActive;
	private int coinRegenLimit;
	private TimeEvent rateAppTimerEvent;
	private HUDScript hudScript;

	public static GameStateController GetGameStateController()
	{
		if (gameStateController == null)
		{
			if (Constants.DEBUG) { Debug.Log("Creating first instance of GameStateController"); }
			GameObject gameObject = new GameObject("Game State Controller");
			DontDestroyOnLoad(gameObject);
			gameStateController = (GameStateController)gameObject.AddComponent(typeof(GameStateController));
		}
		return gameStateController;
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "IncrementCoins");
		// The bucket-coin mode and the gutters' glow are switched by the same notification.
		NotificationCenter.DefaultCenter().AddObserver(this, "GutterGlowNotification");
	}

	/// <summary>
	/// Takes the state JsonParser read, refreshes the HUD and starts the rate-app timer.
	/// </summary>
	public virtual void SetGameState(GameState gameState, UserStats userStats)
	{
		this.gameState = gameState;
		this.userStats = userStats;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateConfigurations");
		// A player already past level 5 gets the leaderboard button back.
		NotificationCenter.DefaultCenter().PostNotification(this, "ActivateLeaderboard");
		if (rateAppTimerEvent == null && GetRateAppModal().GetInterval() > 0)
		{
			rateAppTimerEvent = new TimeEvent(this, "RateAppTimer", true, GetRateAppModal().GetInterval());
			TimerController.GetTimerController().RegisterEvent(rateAppTimerEvent);
		}
	}

	public virtual GameState GetGameState()
	{
		return gameState;
	}

	public virtual UserStats GetUserStats()
	{
		return userStats;
	}

	public virtual Level GetCurrentLevelMetaData()
	{
		return MetaDataController.GetMetaDataController().GetLevelMetaData(userStats.GetLevel());
	}

	private HUDScript GetHUD()
	{
		if (hudScript == null)
		{
			hudScript = (HUDScript)FindObjectOfType(typeof(HUDScript));
		}
		return hudScript;
	}

	public virtual int GetCoins()
	{
		return userStats.GetCoins();
	}

	public virtual void IncrementCoins(int coins)
	{
		userStats.SetCoins(userStats.GetCoins() + coins);
		if (GetHUD() != null)
		{
			hudScript.updateCoinValue(userStats.GetCoins());
		}
	}

	/// <summary>
	/// Observer of "IncrementCoins"; the data is the number of coins.
	/// </summary>
	public virtual void IncrementCoins(Notification notification)
	{
		IncrementCoins(Convert.ToInt32(notification.data));
	}

	public virtual void DecrementCoins(int coins)
	{
		IncrementCoins(-coins);
	}

	public virtual int GetSlotCard()
	{
		return userStats.GetSlotCard();
	}

	/// <summary>
	/// Reaching the current level's required XP moves the player up one level, when the table has
	/// a next one. The level-up window waits under Constants.SHOW_LEVEL_UP while a window is open.
	/// </summary>
	public virtual void IncrementXp(int xp)
	{
		userStats.SetXp(userStats.GetXp() + xp);
		if (GetHUD() != null)
		{
			hudScript.IncrementHUDLocalXp(xp);
			hudScript.updateXpValue(userStats.GetXp());
		}
		Level level = GetCurrentLevelMetaData();
		Level nextLevel = MetaDataController.GetMetaDataController().GetLevelMetaData(userStats.GetLevel() + 1);
		if (level == null || nextLevel == null || userStats.GetXp() < level.GetRequiredXp())
		{
			return;
		}
		userStats.SetLevel(nextLevel.GetLevelNo());
		NotificationCenter.DefaultCenter().PostNotification(this, "LevelUpEvent");
		NotificationCenter.DefaultCenter().PostNotification(this, "PlayLevelUpSound");
		NotificationCenter.DefaultCenter().PostNotification(this, "ActivateLeaderboard");
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateConfigurations");
		if (HUDScript.isAnyWindowOpen)
		{
			PlayerPrefs.SetString(Constants.SHOW_LEVEL_UP, userStats.GetLevel() + string.Empty);
		}
		else
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowLevelUp", userStats.GetLevel());
		}
	}

	public virtual void IncrementBasketCoins()
	{
		basketCoins++;
	}

	public virtual int GetBasketCoins()
	{
		return basketCoins;
	}

	public virtual void SetBasketCoins(int basketCoins)
	{
		this.basketCoins = basketCoins;
	}

	public virtual void IncrementLeftGutterCoins()
	{
		leftGutterCoins++;
	}

	public virtual int GetLeftGutterCoins()
	{
		return leftGutterCoins;
	}

	public virtual void SetLeftGutterCoins(int leftGutterCoins)
	{
		this.leftGutterCoins = leftGutterCoins;
	}

	public virtual void IncrementRightGutterCoins()
	{
		rightGutterCoins++;
	}

	public virtual int GetRightGutterCoins()
	{
		return rightGutterCoins;
	}

	public virtual void SetRightGutterCoins(int rightGutterCoins)
	{
		this.rightGutterCoins = rightGutterCoins;
	}

	public virtual bool GetIsBucketCoinActive()
	{
		return isBucketCoinActive;
	}

	public virtual void GutterGlowNotification(Notification notification)
	{
		isBucketCoinActive = (bool)notification.data;
	}

	/// <summary>
	/// A gold coin for the table, spinning about y at the given speed.
	/// </summary>
	public virtual GameObject GetCoinFromPool(float spin)
	{
		GameObject coin = new GameObject("Coin");
		coin.tag = "Coins";
		Rigidbody body = (Rigidbody)coin.AddComponent(typeof(Rigidbody));
		body.angularVelocity = new Vector3(0, spin, 0);
		return coin;
	}

	/// <summary>
	/// Spends one wall coin, if the player has one.
	/// </summary>
	public virtual void ActivateWalls()
	{
		if (userStats.GetWallCoinCount() <= 0)
		{
			return;
		}
		userStats.SetWallCoinCount(userStats.GetWallCoinCount() - 1);
		NotificationCenter.DefaultCenter().PostNotification(this, "PlayWallSound");
		NotificationCenter.DefaultCenter().PostNotification(this, "updateWallCount");
	}

	public virtual int GetOnlineCoinRegenInterval()
	{
		return MetaDataController.GetMetaDataController().GetConfig().GetOnlineCoinRegenInterval();
	}

	public virtual int GetVungleCoinPayout()
	{
		return MetaDataController.GetMetaDataController().GetConfig().GetVungleCoinPayout();
	}

	public virtual RateAppModal GetRateAppModal()
	{
		return MetaDataController.GetMetaDataController().GetConfig().GetRateAppModal();
	}

	public virtual void SetCoinRegenLimit(int coinRegenLimit)
	{
		this.coinRegenLimit = coinRegenLimit;
	}

	public virtual int GetCoinRegenLimit()
	{
		return coinRegenLimit;
	}

	public virtual void UpdateShakePoints(float shakePoints)
	{
		userStats.SetShakePoints(shakePoints);
	}

	/// <summary>
	/// The key of the prize of that type the player holds fewest of; 0 when the metadata has none.
	/// </summary>
	public virtual int GetPrizeItemKeyWithMinimumCount(int prizeType)
	{
		int key = 0;
		int minimumCount = int.MaxValue;
		foreach (DictionaryEntry entry in MetaDataController.GetMetaDataController().GetMetaDataInstance().GetPrizeItems())
		{
			PrizeItem prizeItem = (PrizeItem)entry.Value;
			int count = gameState.GetPrizeCount(prizeItem.GetUniqueId());
			if (prizeItem.GetPrizeType() == prizeType && (count < minimumCount || (count == minimumCount && prizeItem.GetPrizeKey() < key)))
			{
				key = prizeItem.GetPrizeKey();
				minimumCount = count;
			}
		}
		return key;
	}

	public virtual void AddPrize(PrizeItem prizeItem)
	{
		gameState.AddPrize(prizeItem.GetUniqueId());
	}

	public virtual void RateAppTimer()
	{
		if (PlayerPrefs.GetInt(Constants.RATE_APP_DONE, 0) != 1)
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowRateAppDialog");
		}
	}

	public virtual void UnScheduleRateAppTimer()
	{
		TimerController.GetTimerController().UnRegisterEvent(rateAppTimerEvent);
	}
}
