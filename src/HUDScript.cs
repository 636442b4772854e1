/*
 * Drives the main HUD. Start registers notification handlers, and Update polls for user stats and
 * then runs CountDownTimer every frame. While coins are below regenLimit, that timer grants one
 * coin per interval and shows the countdown on LeftPanel. UpdateConfigurations pulls level, regen
 * and XP data from GameStateController and fills the labels and XP bar. regenLimit stays 0 until
 * UpdateConfigurations runs, so no coins are generated before that. The Show handlers pause play,
 * set the shared isAnyWindowOpen flag and make one panel active in place of the HUD.
 */
using System;
using System.Collections;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Hashtable = System.Collections.Hashtable;
using iPhoneGeneration = UnityEngine.iPhoneGeneration;
using iPhoneSettings = UnityEngine.iPhoneSettings;
using Object = UnityEngine.Object;
using Time = UnityEngine.Time;
using Vector2 = UnityEngine.Vector2;

[Serializable]
public class HUDScript : MonoBehaviour
{
	public UISprite wallDisabled;
	public UISprite wallEnabled;
	[NonSerialized]
	public static bool isAnyWindowOpen;
	[NonSerialized]
	public static int timer = 30;
	public GameObject wallTag;
	public UIImageButton WallBtn;
	public GameObject leaderBoardBtn;
	public GameState state;
	public UserStats stats;
	public GameStateController gameStateController;
	public MetaDataController metaDataController;
	/// <summary>
	/// XP earned since the start of the current level, the numerator of the bar fill.
	/// </summary>
	public float localXpCount;
	/// <summary>
	/// XP span of the current level, the bar's denominator.
	/// </summary>
	public float reqXp;
	/// <summary>
	/// Total XP required for the current level, shown after the slash in the XP label.
	/// </summary>
	public float reqXPCount;
	/// <summary>
	/// Coins at or above this stop the countdown; it is 0 until UpdateConfigurations sets it.
	/// </summary>
	public int regenLimit;
	/// <summary>
	/// canMoveUp, canMoveDown and isTweenComplete make each LeftPanel slide happen once per change
	/// of coin state and never overlap.
	/// </summary>
	public bool canMoveUp;
	public bool canMoveDown;
	public bool isTweenComplete;
	/// <summary>
	/// Lets UpdateConfigurations set the anchor offset only on its first call.
	/// </summary>
	public bool isUIAnchorPresent;
	public UILabel coinBank;
	public UIFilledSprite xpBar;
	public UILabel xp;
	public UILabel coinTimer;
	public UILabel wallcount;
	public UILabel level;
	public UILabel vungleCoinPayoutLabel;
	public GameObject LeftPanel;
	public GameObject HudPanel;
	/// <summary>
	/// Whole second of Time.time after which timer next decrements; countDownChange is the step.
	/// </summary>
	public int countDownNextChange;
	public int countDownChange;
	public UIPanel HUD;
	public UIPanel PrizeCabinet;
	public UIPanel Menu;
	public UIPanel CoinShop;
	public UIPanel FreeCoins;
	public GameObject WallParticles;

	public HUDScript()
	{
		// reqXp starts at 1 so updateProgressBar gives 0 instead of dividing by zero before
		// configuration.
		reqXp = 1f;
		reqXPCount = 1f;
		canMoveUp = true;
		isTweenComplete = true;
		isUIAnchorPresent = true;
		countDownChange = 1;
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "UpdateConfigurations");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowPrizeCabinet");
		NotificationCenter.DefaultCenter().AddObserver(this, "updateWallCount");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowMainMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowCoinShop");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowFreeCoin");
		NotificationCenter.DefaultCenter().AddObserver(this, "WallCoinIncreased");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowDailyChallenge");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowDailyChallengeReward");
		NotificationCenter.DefaultCenter().AddObserver(this, "ActivateLeaderboard");
		TimerController timerController = TimerController.GetTimerController();
		gameStateController = GameStateController.GetGameStateController();
		timer = gameStateController.GetOnlineCoinRegenInterval();
		metaDataController = MetaDataController.GetMetaDataController();
		// Destroys the anchors after one second, so the later iTween moves set LeftPanel's local y
		// on their own.
		Invoke("RemoveUIAnchor", 1f);
		// For example, Time.time 2.4 gives (int)3.4 = 3, so the first tick comes after about a
		// second.
		countDownNextChange = (int)(Time.time + countDownChange);
	}

	public virtual void Update()
	{
		// Stats may not exist yet on the first frames, so they are fetched until non-null and the
		// countdown waits for them.
		if (stats == null)
		{
			stats = GameStateController.GetGameStateController().GetUserStats();
		}
		if (stats != null)
		{
			CountDownTimer();
		}
	}

	/// <summary>
	/// Concatenating with string.Empty turns the number into label text.
	/// </summary>
	public virtual void updateCoinValue(int coin)
	{
		coinBank.text = string.Empty + coin;
	}

	public virtual void updateWallCount()
	{
		// With no wall coins the wall is shown disabled and its button collider is switched off so
		// it cannot be tapped.
		if (stats.GetWallCoinCount() <= 0)
		{
			wallDisabled.active = true;
			WallParticles.active = false;
			wallEnabled.active = false;
			wallTag.active = false;
			WallBtn.collider.enabled = false;
		}
		else
		{
			// With coins while paused, only the particles are hidden; the sprites, tag and
			// collider keep their previous state.
			if (GameStateController.isGameRunning)
			{
				WallParticles.active = true;
				wallEnabled.active = true;
				wallDisabled.active = false;
				wallTag.active = true;
				WallBtn.collider.enabled = true;
			}
			else
			{
				WallParticles.active = false;
			}
		}
		wallcount.text = stats.GetWallCoinCount() + string.Empty;
	}

	public virtual void WallCoinIncreased()
	{
		iTween.PunchScale(wallTag, iTween.Hash(new object[] { "time", 5, "x", 70, "y", 70 }));
	}

	public virtual void updateXpValue(int xp)
	{
		// Shows total XP against the level's cumulative requirement, for example "150/200", not
		// the in-level count used by the bar.
		this.xp.text = xp + "/" + reqXPCount;
	}

	public virtual void UpdateHUDLocalReferences()
	{
		gameStateController = GameStateController.GetGameStateController();
		stats = gameStateController.GetUserStats();
	}

	public virtual void CountDownTimer()
	{
		// Both branches use regenLimit, but GenerateOnlineCoin checks the limit stored in the
		// controller, which UpdateConfigurations sets to the same value.
		if (stats.GetCoins() < regenLimit)
		{
			// Decrements about once per second, even if several frames pass, because the next
			// change time moves forward only on a tick.
			if (Time.time > countDownNextChange)
			{
				timer--;
				countDownNextChange = (int)(Time.time + countDownChange);
			}
			// For example, regenLimit 10, coins 9 and timer 1: the tick reaches 0, one coin is
			// granted so coins reach 10, and the next frame takes the else branch and slides the
			// panel.
			if (timer <= 0)
			{
				GenerateOnlineCoin();
				NotificationCenter.DefaultCenter().PostNotification(this, "PlayTimerSound");
				NotificationCenter.DefaultCenter().PostNotification(this, "SpinCoinCount");
				timer = gameStateController.GetOnlineCoinRegenInterval();
			}
			coinTimer.text = string.Empty + timer;
			// Runs once when coins fall below the limit: the panel slides to the timer position,
			// and the countdown restarts from the full interval.
			if (canMoveDown && isTweenComplete)
			{
				isTweenComplete = false;
				canMoveUp = true;
				canMoveDown = false;
				// The target y depends on device generation; the values are used as given.
				if (iPhoneSettings.generation == iPhoneGeneration.iPhone5)
				{
					iTween.MoveTo(LeftPanel, iTween.Hash(new object[] { "y", -139, "time", 1, "islocal", true }));
				}
				else
				{
					iTween.MoveTo(LeftPanel, iTween.Hash(new object[] { "y", -218, "time", 1, "islocal", true }));
				}
				timer = gameStateController.GetOnlineCoinRegenInterval();
				// The tween takes 1 second, so the next slide is allowed only once it has
				// finished.
				Invoke("tweenComplete", 1f);
			}
		}
		else
		{
			// Runs once when coins reach the limit: the panel slides the other way, and the timer
			// label is cleared.
			if (canMoveUp && isTweenComplete)
			{
				isTweenComplete = false;
				canMoveUp = false;
				canMoveDown = true;
				if (iPhoneSettings.generation == iPhoneGeneration.iPhone5)
				{
					iTween.MoveTo(LeftPanel, iTween.Hash(new object[] { "y", -90, "time", 1, "islocal", true }));
				}
				else
				{
					iTween.MoveTo(LeftPanel, iTween.Hash(new object[] { "y", -165, "time", 1, "islocal", true }));
				}
				coinTimer.text = string.Empty;
				timer = gameStateController.GetOnlineCoinRegenInterval();
				Invoke("tweenComplete", 1f);
			}
		}
	}

	public virtual void tweenComplete()
	{
		isTweenComplete = true;
	}

	public virtual void updateProgressBar()
	{
		// For example, previous level 100 XP, this level 250 and stats XP 160 give reqXp 150 and
		// localXpCount 60, so the fill is 0.4.
		xpBar.fillAmount = localXpCount / reqXp;
	}

	public virtual void IncrementHUDLocalXp(int val)
	{
		// Updates only the bar; the XP label changes only on the next UpdateConfigurations.
		localXpCount += val;
		updateProgressBar();
	}

	public virtual void RemoveUIAnchor()
	{
		// Looks the anchor up by type name and destroys it only where one is present.
		if (LeftPanel.GetComponent("UIAnchor"))
		{
			UnityEngine.Object.Destroy(LeftPanel.GetComponent("UIAnchor"));
		}
		if (HudPanel.GetComponent("UIAnchor"))
		{
			UnityEngine.Object.Destroy(HudPanel.GetComponent("UIAnchor"));
		}
	}

	/// <summary>
	/// Reloads HUD state from the controller; other scripts trigger it by posting
	/// UpdateConfigurations.
	/// </summary>
	public virtual void UpdateConfigurations()
	{
		if (Constants.DEBUG)
		{
			UnityEngine.Debug.Log("Updating Configurations");
		}
		if (gameStateController == null)
		{
			gameStateController = GameStateController.GetGameStateController();
		}
		Level currentLevelMetaData = gameStateController.GetCurrentLevelMetaData();
		regenLimit = currentLevelMetaData.GetRegenLimit();
		timer = gameStateController.GetOnlineCoinRegenInterval();
		stats = gameStateController.GetUserStats();
		level.text = "level : " + stats.GetLevel();
		// Called after stats is refreshed so the wall count reflects the new stats.
		updateWallCount();
		Vector2 vector = default(Vector2);
		if (stats.GetCoins() >= regenLimit)
		{
			canMoveDown = true;
			canMoveUp = false;
			// The anchor offset is chosen to match whether the timer will be shown, and is applied
			// once.
			if (isUIAnchorPresent)
			{
				isUIAnchorPresent = false;
				vector = new Vector2(0, -0.24f);
				if (iPhoneSettings.generation == iPhoneGeneration.iPhone5)
				{
					vector = new Vector2(0, -0.21f);
				}
				((UIAnchor)LeftPanel.GetComponent(typeof(UIAnchor))).relativeOffset = vector;
			}
		}
		else
		{
			canMoveUp = true;
			canMoveDown = false;
			if (isUIAnchorPresent)
			{
				isUIAnchorPresent = false;
				vector = new Vector2(0, -0.2989f);
				if (iPhoneSettings.generation == iPhoneGeneration.iPhone5)
				{
					vector = new Vector2(0, -0.26f);
				}
				((UIAnchor)LeftPanel.GetComponent(typeof(UIAnchor))).relativeOffset = vector;
			}
		}
		int userLevel = stats.GetLevel();
		int requiredXp = 0;
		// From level 2 on, XP is measured from the previous level's requirement; level 1 counts
		// from zero.
		if (userLevel > 1)
		{
			requiredXp = metaDataController.GetLevelMetaData(userLevel - 1).GetRequiredXp();
			reqXPCount = currentLevelMetaData.GetRequiredXp();
			reqXp = reqXPCount - requiredXp;
			localXpCount = stats.GetXp() - requiredXp;
		}
		else
		{
			reqXPCount = currentLevelMetaData.GetRequiredXp();
			reqXp = reqXPCount;
			localXpCount = stats.GetXp();
		}
		updateCoinValue(stats.GetCoins());
		updateXpValue(stats.GetXp());
		updateProgressBar();
		// Stores the limit in the controller, where GenerateOnlineCoin reads it back.
		gameStateController.SetCoinRegenLimit(regenLimit);
		gameStateController.UpdateShakePoints(stats.GetShakePoints());
		vungleCoinPayoutLabel.text = StringConstants.WATCH_VUNGLE_VIDEO + gameStateController.GetVungleCoinPayout() + StringConstants.COINS;
	}

	public virtual void GenerateOnlineCoin()
	{
		int coinRegenLimit = gameStateController.GetCoinRegenLimit();
		// Adds one coin only while below the controller's limit; at or above it, nothing happens.
		if (!(gameStateController.GetUserStats().GetCoins() < coinRegenLimit))
		{
			return;
		}
		gameStateController.IncrementCoins(1);
	}

	/// <summary>
	/// Each Show handler pauses play, marks a window open and leaves one panel active. This one
	/// also asks for label refresh.
	/// </summary>
	public virtual void ShowPrizeCabinet()
	{
		isAnyWindowOpen = true;
		GameStateController.isGameRunning = false;
		HUD.active = false;
		this.Menu.active = false;
		PrizeCabinet.active = true;
		this.CoinShop.active = false;
		FreeCoins.active = false;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateLabels");
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
	}

	/// <summary>
	/// Also posts FacebookDefaults to its observers.
	/// </summary>
	public virtual void ShowMainMenu()
	{
		isAnyWindowOpen = true;
		GameStateController.isGameRunning = false;
		HUD.active = false;
		this.Menu.active = true;
		PrizeCabinet.active = false;
		this.CoinShop.active = false;
		FreeCoins.active = false;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
		NotificationCenter.DefaultCenter().PostNotification(this, "FacebookDefaults");
	}

	/// <summary>
	/// Also asks observers to refresh labels and to select the coin tab.
	/// </summary>
	public virtual void ShowCoinShop()
	{
		isAnyWindowOpen = true;
		GameStateController.isGameRunning = false;
		HUD.active = false;
		this.Menu.active = false;
		PrizeCabinet.active = false;
		this.CoinShop.active = true;
		FreeCoins.active = false;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateLabels");
		NotificationCenter.DefaultCenter().PostNotification(this, "ShowCoinTab");
	}

	public virtual void ShowFreeCoin()
	{
		isAnyWindowOpen = true;
		GameStateController.isGameRunning = false;
		HUD.active = false;
		this.Menu.active = false;
		PrizeCabinet.active = false;
		this.CoinShop.active = false;
		FreeCoins.active = true;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
	}

	/// <summary>
	/// Hides every panel here but shows none. Display is left to observers of
	/// ShowDailyChallengeWindow or ShowNoDailyChallenge.
	/// </summary>
	public virtual void ShowDailyChallenge()
	{
		isAnyWindowOpen = true;
		GameStateController.isGameRunning = false;
		HUD.active = false;
		this.Menu.active = false;
		PrizeCabinet.active = false;
		this.CoinShop.active = false;
		FreeCoins.active = false;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
		DailyChallengeController dailyChallengeController = DailyChallengeController.GetDailyChallengeController();
		if (dailyChallengeController.IsChallengeAvailable())
		{
			Hashtable taskRecord = dailyChallengeController.GetDailyChallenge().GetTaskRecord();
			// A challenge counts as complete only with exactly three entries, none of them null.
			// For example, three entries with one null value give the no-challenge message.
			bool hasAllTasks = 3 == taskRecord.Count;
			DictionaryEntry dictionaryEntry = default(DictionaryEntry);
			IEnumerator enumerator = taskRecord.GetEnumerator();
			while (enumerator.MoveNext())
			{
				dictionaryEntry = (DictionaryEntry)enumerator.Current;
				if (dictionaryEntry.Value == null)
				{
					hasAllTasks = false;
					break;
				}
			}
			// The claimed check comes first, so a claimed challenge reports as claimed whatever
			// its tasks hold.
			if (dailyChallengeController.IsChallengeClaimed())
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "ShowNoDailyChallenge", StringConstants.DAILY_CHALLENGE_CLAIMED);
			}
			else
			{
				if (hasAllTasks)
				{
					NotificationCenter.DefaultCenter().PostNotification(this, "ShowDailyChallengeWindow");
				}
				else
				{
					NotificationCenter.DefaultCenter().PostNotification(this, "ShowNoDailyChallenge", StringConstants.NO_DAILY_CHALLENGE);
				}
			}
		}
		else
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowNoDailyChallenge", StringConstants.NO_DAILY_CHALLENGE);
		}
	}

	public virtual void ActivateLeaderboard()
	{
		int level = GameStateController.GetGameStateController().GetUserStats().GetLevel();
		// Shows the button from level 5 up; this method never hides it, HideLeaderboard does.
		if (level >= 5)
		{
			leaderBoardBtn.SetActive(true);
		}
	}

	public virtual void HideLeaderboard()
	{
		leaderBoardBtn.active = false;
	}

	public virtual void ShowDailyChallengeReward(Notification notification)
	{
		// Posted before the flags below are set, because ClosePopups resumes play and clears
		// isAnyWindowOpen; setting them afterwards leaves the game paused.
		NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		isAnyWindowOpen = true;
		GameStateController.isGameRunning = false;
		HUD.active = false;
		this.Menu.active = false;
		PrizeCabinet.active = false;
		this.CoinShop.active = false;
		FreeCoins.active = false;
		NotificationCenter.DefaultCenter().PostNotification(this, "UpdateParticles");
		// Passes the received notification's data on unchanged.
		NotificationCenter.DefaultCenter().PostNotification(this, "ShowChallengeReward", notification.data);
	}
}
