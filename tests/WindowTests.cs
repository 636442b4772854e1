/*
 * Plays sessions through the HUD and its windows, and checks what each window shows, which static
 * flags change and what is saved in prefs. Windows opened from the HUD pause play until they are
 * closed, and dialogs posted by name take the place of the HUD. The store flags and the net on and
 * net off commands reach the shop's error paths.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The HUD and its windows: the stored game on the HUD, buttons and windows, the coin shop, free
// coins, settings, music and sounds, and dialogs.
public class WindowTests
{
	[Fact]
	public void TheStoredGameFillsTheHud()
	{
		using GameSession game = new GameSession(GameSession.Player(p => { p["coins"] = 120; p["xp"] = 80; p["level"] = 3; }));
		string shown = game.Play().Run("show");
		Assert.Contains("label HUD/CoinBank: 120", shown);
		Assert.Contains("label HUD/XP: 80/115", shown);
		Assert.Contains("label HUD/Level: level : 3", shown);
		// Level 2 needed 65 xp and level 3 needs 115, so 80 xp fills the bar to (80 - 65) / (115 -
		// 65) = 0.3.
		Assert.Equal(0.3f, GameSession.Find<UIFilledSprite>("XPBar").fillAmount, 3);
	}

	[Fact]
	public void EachHudButtonOpensItsWindowAndPausesPlayUntilClosed()
	{
		using GameSession game = new GameSession();
		game.Play();
		foreach (string window in new[] { "Prizes/PrizeCabinet", "Menu/Menu", "CoinShop/CoinShop", "FreeCoins/FreeCoins" })
		{
			// Each entry is button/window, and the close button is found under the window's name.
			string[] names = window.Split('/');
			Assert.Contains("panels: " + names[1], game.Run("click " + names[0], "show"));
			Assert.False(GameStateController.isGameRunning);
			// A tap while the window is open leaves coins at the starting 150.
			game.Run("tap 0 -3");
			Assert.Equal(150, GameSession.Stats.GetCoins());
			Assert.Contains("panels: HUD", game.Run("click " + names[1] + "/close-btn", "show"));
			Assert.True(GameStateController.isGameRunning);
		}
	}

	[Fact]
	public void TheSideDrawerTogglesAndOpensItselfEveryTenSeconds()
	{
		using GameSession game = new GameSession();
		game.Play().Run("wait 10");
		Transform drawer = GameObject.Find("HudPanel").transform;
		// After 10 seconds the drawer has opened itself to x 390; 480 is its closed position.
		Assert.Equal(390, drawer.localPosition.x);
		UISprite background = GameSession.Find<UISprite>("ExpandedBackground");
		game.Run("wait 10");
		// Ten seconds later it is still open, with the background drawn in front at depth 1.
		Assert.Equal(new[] { 390f, 1 }, new[] { drawer.localPosition.x, background.depth });
		game.Run("wait 1", "click Collapsed");
		// Clicking the collapsed tab closes the drawer to 480 and moves the background behind, to
		// depth -1.
		Assert.Equal(new[] { 480f, -1 }, new[] { drawer.localPosition.x, background.depth });
		game.Run("wait 9");
		// The wait counts from the close: at 30 seconds in all the drawer is still shut, and it
		// opens again just past ten seconds after the click.
		Assert.Equal(480, drawer.localPosition.x);
		game.Run("wait 1.1");
		Assert.Equal(390, drawer.localPosition.x);
	}

	[Fact]
	public void TheCoinShopShowsThePacksOfTheMetadata()
	{
		using GameSession game = new GameSession();
		string shown = game.Play().Run("click CoinShop", "show");
		Assert.Contains("label CoinShop/CoinCount: 150", shown);
		Assert.Contains("label CoinShop/Pack1: get 100 Coins", shown);
		Assert.Contains("label CoinShop/Pack4: get 1500 Coins", shown);
		Assert.Contains("label CoinShop/Bonus2: 10%", shown);
		Assert.Contains("label CoinShop/Bonus3: 20%", shown);
		// Only packs 2 and 4 carry a sale marker, and the fourth button exists only under its
		// untagged name.
		Assert.Equal(new[] { false, true, false, true }, new[] { "Sale1", "Sale2", "Sale3", "Sale4" }.Select(s => GameObject.Find(s) != null));
		Assert.Null(GameObject.Find("btn04"));
		Assert.NotNull(GameObject.Find("btn04-untag"));
		Assert.Equal("3", GameSession.Find<UILabel>("SpinCount").text);
	}

	[Fact]
	public void APackButtonAsksTheStoreForItsProductWhichStaysUnpaid()
	{
		using GameSession game = new GameSession();
		string bought = game.Play().Run("click CoinShop", "click btn02");
		// The pack button passes its store product id to the purchase call.
		Assert.Contains("StoreKitHandler.PurchaseProduct(com.dozerstudio.pusher.coins250)", bought);
		Assert.Contains("label Dialog/Msg: Processing your request. Please wait...", game.Run("show"));
		// The processing dialog still has no ok button after 5 seconds. No payment arrives, so
		// nothing is credited.
		Assert.Contains("no visible button OkBtn", game.Run("wait 5", "click OkBtn"));
		Assert.Equal(150, GameSession.Stats.GetCoins());
	}

	[Fact]
	public void OfflineOrBeforeTheStoreIsReadyAPackSaysWhyAndWithoutPaymentsPlayResumes()
	{
		using GameSession game = new GameSession();
		game.Play().Run("net off", "click CoinShop", "click btn01");
		Assert.Contains("label Dialog/Msg: " + StringConstants.NETWORK_ERROR, game.Run("show"));
		// When the store is not ready, the pack shows a waiting message instead of buying.
		StoreKitHandler.storeReady = false;
		game.Run("click OkBtn", "net on", "click CoinShop", "click btn01");
		Assert.Contains("label Dialog/Msg: Waiting for response from server. Please wait...", game.Run("show"));
		StoreKitHandler.storeReady = true;
		// When payments cannot be made, the pack goes straight back to the HUD and play resumes.
		StoreKitHandler.canMakePayments = false;
		Assert.Contains("panels: HUD", game.Run("click OkBtn", "click CoinShop", "click btn01", "show"));
		Assert.True(GameStateController.isGameRunning);
	}

	[Fact]
	public void WithoutAVideoFreeCoinsSaysSoAndAWatchedVideoPays()
	{
		using GameSession game = new GameSession();
		game.Play();
		Assert.Contains("label FreeCoins/VunglePayout: watch video to get 25 Coins", game.Run("click FreeCoins", "show"));
		Assert.Contains("label Dialog/Msg: " + StringConstants.NO_VIDEO, game.Run("click SponsoredVideo", "show"));
		// The reward callback sent after the no-video dialog pays 25 coins: 150 + 25 = 175.
		string paid = game.Run("click OkBtn", "send FreeCoinEvents RewardForVungle", "show");
		Assert.Contains("label Dialog/Msg: Congratulations! 25 coins have been added to your Coin Bank.", paid);
		Assert.True(GameSession.Find<UISprite>("Congrats").active);
		Assert.Equal(175, GameSession.Stats.GetCoins());
	}

	[Fact]
	public void FreeCoinsOpensTheShopAndTheOfferWallOrSaysItIsOffline()
	{
		using GameSession game = new GameSession();
		game.Play();
		Assert.Contains("TapjoySample.ShowOfferWalls()", game.Run("click FreeCoins", "click SponsoredApp"));
		Assert.Contains("panels: CoinShop", game.Run("click FreeCoins/CoinShop", "show"));
		// Offline, the video button shows the network error instead of looking for a video.
		game.Run("click CoinShop/close-btn", "net off", "click FreeCoins", "click SponsoredVideo");
		Assert.Contains("label Dialog/Msg: " + StringConstants.NETWORK_ERROR, game.Run("show"));
	}

	[Fact]
	public void TheSettingsToggleAreSavedAndShown()
	{
		using GameSession game = new GameSession();
		game.Play().Run("click Menu", "click BtnSFX", "click BtnPN", "click BtnMusic");
		// Reading with a default of 1 shows that each toggle was stored as 0 after one click.
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Constants.SOUND, Constants.PUSH_NOTIFICATION, Constants.MUSIC }.Select(k => PlayerPrefs.GetInt(k, 1)));
		Assert.True(GameObject.Find("SfxOff").active && GameObject.Find("PnOff").active && GameObject.Find("MusicOff").active);
		Assert.False(GameSession.Find<UISprite>("SfxOn").active);
		// A further music click starts the background track again, and the next one stops it.
		game.Run("click BtnMusic");
		AudioSource music = GameSession.Script<MusicController>().audio;
		Assert.Equal("backgroundMusic", music.clip.name);
		Assert.True(music.isPlaying);
		game.Run("click BtnMusic");
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void TheMenuShowsTheInfoLogsInAndMailsSupportWithTheDevice()
	{
		using GameSession game = new GameSession();
		game.Play().Run("click Menu", "click BtnSpecialCoinInfo");
		// The login button is not found while the info panel is over the menu; back returns to the
		// menu, where it can be clicked.
		Assert.Null(GameObject.Find("BtnFB"));
		Assert.Contains("panels: Menu, InfoPanel", game.Run("show"));
		Assert.Contains("FacebookHandler.Login()", game.Run("click backBtn", "click BtnFB"));
		string mail = game.Run("click Menu", "click support");
		Assert.Contains("Application.OpenURL(mailto:support@gamestudio.example?subject=", mail);
		// The support mail's body carries the device id, the device type and the OS version,
		// percent-encoded.
		Assert.Contains("Device%20ID%3A%20" + SystemInfo.deviceUniqueIdentifier + "%0ADevice%20Type%3A%20iPhone/iPod%0AOS%20Version%3A%206.1", mail);
	}

	[Fact]
	public void TheWelcomeMusicLeadsIntoTheBackgroundMusic()
	{
		using GameSession game = new GameSession();
		game.Play();
		AudioSource music = GameSession.Script<MusicController>().audio;
		GameSession.Post("PlayWelcomeMusic");
		game.Run("wait 0.3");
		// The welcome clip plays first as a one-shot. Around 2.5 seconds later the background
		// track becomes the source's clip and plays.
		Assert.Equal("welcomeMusic", music.lastOneShot.name);
		Assert.False(music.isPlaying);
		game.Run("wait 2.5");
		Assert.Equal("backgroundMusic", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void MusicAndSoundsStaySilentWhenSwitchedOff()
	{
		using GameSession game = new GameSession();
		game.Play().Run("click Menu", "click BtnSFX", "click BtnMusic", "click Menu/close-btn");
		// With sound and music switched off, neither post plays anything, even after 3 seconds.
		GameSession.Post("PlayWelcomeMusic");
		GameSession.Post("PlayTimerSound");
		game.Run("wait 3");
		Assert.Null(GameSession.Script<MusicController>().audio.lastOneShot);
		Assert.False(GameSession.Script<MusicController>().audio.isPlaying);
		Assert.Null(GameSession.Script<SoundController>().audio.clip);
	}

	[Fact]
	public void OkSharesARedeemedPrizeWhenTicked()
	{
		using GameSession game = new GameSession();
		game.Play();
		// The post set here is what gets shared: ticking share and pressing ok queues it once and
		// clears the field.
		PrizeGenerationController.prizeRedeemFbPost = new FacebookWallPost("I won a teddy", StringConstants.PRIZE_REDEEM_CAPTION, "https://img.example/teddy");
		GameSession.Post("ShowPrizeRedemption", "You redeemed the Red Teddy!");
		Assert.Contains("label Dialog/Msg: You redeemed the Red Teddy!", game.Run("show"));
		string ok = game.Run("click ShareCheck", "click OkBtn");
		Assert.Contains("FacebookHandler.Login()", ok);
		Assert.Equal("I won a teddy", ((FacebookWallPost)Assert.Single(GameStateController.facebookPendingPost)).GetMsg());
		Assert.Null(PrizeGenerationController.prizeRedeemFbPost);
		Assert.Contains("panels: HUD", game.Run("show"));
	}

	[Fact]
	public void EachDialogShowsItsMessageWithItsButton()
	{
		using GameSession game = new GameSession();
		game.Play();
		// Each row gives the notification name, the data posted with it, the expected message and
		// whether ok is visible. The progress and waiting dialogs have no ok.
		var dialogs = new (string name, object data, string message, bool ok)[]
		{
			("ShowItuneDialog", null, StringConstants.ITUNE_WAITING, true),
			("ShowProgressDialog", null, StringConstants.PROCESSING_REQUEST, false),
			("ShowInternetDialog", null, StringConstants.NETWORK_ERROR, true),
			("ShowContentsNotAvailable", "Nothing here", "Nothing here", true),
			("ShowResume", "Paused", "Paused", true),
			("ShowWaiting", "Hold on", "Hold on", false),
			("ShowNoDailyChallenge", StringConstants.NO_DAILY_CHALLENGE, StringConstants.NO_DAILY_CHALLENGE, true),
		};
		foreach (var dialog in dialogs)
		{
			GameSession.Post(dialog.name, dialog.data);
			Assert.Equal(dialog.message, GameSession.Find<UILabel>("Msg").text);
			Assert.Equal(dialog.ok, GameSession.Find<UIImageButton>("OkBtn").active);
			// Every dialog hides the HUD and stops play.
			Assert.Null(GameObject.Find("HUD"));
			Assert.False(GameStateController.isGameRunning);
		}
	}
}
