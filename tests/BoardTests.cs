/*
 * Each test launches a fresh GameSession, waits out loading with Play, then drives the game with
 * text commands (tap, wait, trigger, hit, click, shake, show) and checks objects, labels and the
 * player's stats. Starting figures come from the server's first state, and GameSession.Player
 * changes them where a test needs another coin count, level or shake meter. The camera looks
 * straight down, so "tap x z" lands on board point (x, 0, z). Run returns what was printed,
 * including logged calls such as Handheld.Vibrate and iTween shakes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The board: dropping coins, scoring, coin regeneration, the empty bank, shaking, side walls
// and the effects.
public class BoardTests
{
	/// <summary>
	/// Counts the drop stars shown, read as the sprites Star1 to Star4 at depth 2; a full set
	/// counts 4 and an empty one 0.
	/// </summary>
	static int Stars()
	{
		return Enumerable.Range(1, 4).Count(i => GameSession.Find<UISprite>("Star" + i).depth == 2);
	}

	[Fact]
	public void ATapBehindTheDropLinePlacesACoinAndSpendsOne()
	{
		using GameSession game = new GameSession();
		// The coin keeps the tap's x and z, appears at height 2.8, and costs one of the 150
		// starting coins.
		game.Play().Run("tap 0.5 -3", "wait 0.1");
		GameObject coin = Assert.Single(GameObject.FindGameObjectsWithTag("Coins"));
		Assert.Equal(new Vector3(0.5f, 2.8f, -3), coin.transform.position);
		Assert.Equal(149, GameSession.Stats.GetCoins());
		Assert.Equal("149", GameSession.Find<UILabel>("CoinBank").text);
		Assert.Equal(3, Stars());
	}

	[Fact]
	public void FourQuickDropsUseUpTheStarsWhichComeBackOneAtATime()
	{
		using GameSession game = new GameSession();
		// Five quick taps drop only four coins, so 150 - 4 = 146, because the fifth finds no star
		// left; their heights, sorted, step by 0.15 from 2.8.
		game.Play().Run("tap 0 -3", "tap 0 -3", "tap 0 -3", "tap 0 -3", "tap 0 -3");
		Assert.Equal(146, GameSession.Stats.GetCoins());
		Assert.Equal(new[] { 2.8, 2.95, 3.1, 3.25 }, GameObject.FindGameObjectsWithTag("Coins").Select(c => Math.Round(c.transform.position.y, 2)).OrderBy(y => y));
		Assert.Equal(0, Stars());
		// 2.1 seconds bring back one star, and one more second refills all four.
		game.Run("wait 2.1");
		Assert.Equal(1, Stars());
		game.Run("wait 1");
		Assert.Equal(4, Stars());
	}

	[Fact]
	public void ATapInFrontOfTheDropLineOrOffTheBoardDropsNothing()
	{
		using GameSession game = new GameSession();
		// z 1 lies in front of the drop line and x 3 is off the board, so neither tap spends a
		// coin.
		game.Play().Run("tap 0 1", "tap 3 -3");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Coins"));
		Assert.Equal(150, GameSession.Stats.GetCoins());
	}

	[Fact]
	public void WithTheSilverRateOnEveryFifthCoinIsSilver()
	{
		using GameSession game = new GameSession();
		game.Play();
		// Waiting 3 seconds after each tap keeps a star ready, so all five drops happen: 150 - 5 =
		// 145, as four plain coins and one silver.
		for (int i = 0; i < 5; i++)
			game.Run("tap 0 -3", "wait 3");
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Coins").Length);
		// GiantCoin also carries the SpecialCoins tag, so it is left out before asking for the
		// single silver coin.
		Assert.Equal("Silver Coin", Assert.Single(GameObject.FindGameObjectsWithTag("SpecialCoins"), o => o.name != "GiantCoin").name);
		Assert.Equal(145, GameSession.Stats.GetCoins());
	}

	[Fact]
	public void CoinsInTheBasketAndGuttersRetuneTheSpinFromLevel6()
	{
		using GameSession game = new GameSession(GameSession.Player(p => { p["level"] = 6; p["xp"] = 250; }));
		// The Prizes object in the basket is not counted, which keeps the basket at 4.
		game.Play().Run("trigger basket Coins", "trigger basket Coins", "trigger basket Coins", "trigger basket Coins",
			"trigger gutter_left Coins", "trigger gutter_right Coins", "trigger basket Prizes");
		GameStateController state = GameStateController.GetGameStateController();
		Assert.Equal(new[] { 4, 1, 1 }, new[] { state.GetBasketCoins(), state.GetLeftGutterCoins(), state.GetRightGutterCoins() });
		// After 18 seconds the next dropped coin spins at 20 about y, and the basket count is back
		// to 0.
		game.Run("wait 18", "tap 0 -3");
		Assert.Equal(20, GameObject.FindGameObjectsWithTag("Coins")[0].rigidbody.angularVelocity.y);
		Assert.Equal(0, state.GetBasketCoins());
	}

	[Fact]
	public void InBucketModeACoinInAGutterCountsForTheBasket()
	{
		using GameSession game = new GameSession();
		game.Play();
		// With the gutter glow on, the left-gutter coin counts as a basket coin instead.
		GameSession.Post("GutterGlowNotification", true);
		game.Run("trigger gutter_left Coins");
		GameStateController state = GameStateController.GetGameStateController();
		Assert.Equal(new[] { 1, 0 }, new[] { state.GetBasketCoins(), state.GetLeftGutterCoins() });
	}

	[Fact]
	public void BelowTheRegenLimitACountdownGivesACoinWithTheTimerSound()
	{
		using GameSession game = new GameSession(GameSession.Player(p => p["coins"] = 35));
		// From 35, one drop leaves 34; after 1.5 seconds the left panel sits at y -218 and the
		// countdown reads 29.
		game.Play().Run("tap 0 -3", "wait 1.5");
		Assert.Equal(-218, GameObject.Find("LeftPanel").transform.localPosition.y);
		Assert.Equal("29", GameSession.Find<UILabel>("CoinTimer").text);
		// 29 more seconds (30.5 in all) return the coin with the timer sound; 0.1 seconds later
		// the panel is back at -165 and the countdown is empty.
		game.Run("wait 29");
		Assert.Equal(35, GameSession.Stats.GetCoins());
		AudioSource sound = GameSession.Script<SoundController>().audio;
		Assert.Equal("timerSound", sound.clip.name);
		Assert.True(sound.isPlaying);
		game.Run("wait 0.1");
		Assert.Equal(-165, GameObject.Find("LeftPanel").transform.localPosition.y);
		Assert.Equal(string.Empty, GameSession.Find<UILabel>("CoinTimer").text);
	}

	[Fact]
	public void WithNoCoinsATapOpensTheEmptyBankWhichClosesOnceACoinIsBack()
	{
		using GameSession game = new GameSession(GameSession.Player(p => p["coins"] = 0));
		game.Play();
		// With 0 coins the tap drops nothing and opens the bank popup with a minutes:seconds
		// countdown.
		string shown = game.Run("tap 0 -3", "wait 0.1", "show");
		Assert.Contains("panels: CoinBankPopup", shown);
		Assert.Matches(@"label CoinBankPopup/Timer: 00:\d\d", shown);
		Assert.Equal("noCoinSound", GameSession.Script<CoinBank>().audio.clip.name);
		game.Run("wait 31");
		Assert.Contains("panels: HUD", game.Run("show"));
		Assert.True(GameStateController.isGameRunning);
	}

	[Fact]
	public void TheEmptyBanksButtonsOpenTheShopTheFreeCoinsOrResume()
	{
		using GameSession game = new GameSession(GameSession.Player(p => p["coins"] = 0));
		game.Play();
		// With no coins, every tap reopens the popup before the next button: Buy leads to the
		// shop, Free to the free coins, and close back to the HUD.
		Assert.Contains("panels: CoinShop", game.Run("tap 0 -3", "click Buy", "show"));
		Assert.Contains("panels: FreeCoins", game.Run("click CoinShop/close-btn", "tap 0 -3", "click Free", "show"));
		Assert.Contains("panels: HUD", game.Run("click FreeCoins/close-btn", "tap 0 -3", "click CoinBankPopup/close-btn", "show"));
	}

	[Fact]
	public void AFullMeterShakesTheBoardAndEmptiesTheMeter()
	{
		using GameSession game = new GameSession();
		game.Play().Run("tap 0 -3");
		string shaken = game.Run("shake");
		Assert.Contains("Handheld.Vibrate()", shaken);
		Assert.Contains("iTween.ShakePosition(Table, (0.26, 0.13, 0), 0.5)", shaken);
		Assert.Contains("iTween.ShakePosition(Main Camera, (0.26, 0.13, 0), 0.5)", shaken);
		// AddForce adds the force straight to the velocity, so both velocities equal the push.
		Assert.Equal(new Vector3(0, 325, 520), GameObject.FindGameObjectsWithTag("Coins")[0].rigidbody.velocity);
		Assert.Equal(new Vector3(0, 325, 520), GameObject.Find("GiantCoin").rigidbody.velocity);
		// The meter falls to 0, the first bar sprite shows, the button loses its sound, and a
		// second press does not vibrate.
		Assert.Equal(0, GameSession.Stats.GetShakePoints());
		Assert.Equal(2, GameSession.Find<UIFilledSprite>("ShakeSprite1").depth);
		Assert.Null(GameSession.Find<UIButtonSound>("Shake").audioClip);
		Assert.DoesNotContain("Handheld.Vibrate()", game.Run("click Shake"));
	}

	[Fact]
	public void TheShakeBarParticleAndSoundFollowTheMeter()
	{
		using GameSession game = new GameSession(GameSession.Player(p => p["shakePoints"] = 0.5));
		game.Play();
		UIFilledSprite bar = GameSession.Find<UIFilledSprite>("ShakeSprite2");
		// At 0.5 the second bar sprite shows half filled, the particle is on, the button plays
		// shake35, and a press shakes.
		Assert.Equal(new object[] { 2, 0.5f }, new object[] { bar.depth, bar.fillAmount });
		Assert.True(GameObject.Find("ShakeParticle").active);
		Assert.Equal("shake35", GameSession.Find<UIButtonSound>("Shake").audioClip.name);
		Assert.Contains("Handheld.Vibrate()", game.Run("click Shake"));
	}

	[Fact]
	public void BelowAThirdTheShakeButtonDoesNothing()
	{
		using GameSession game = new GameSession(GameSession.Player(p => p["shakePoints"] = 0.3));
		game.Play();
		Assert.DoesNotContain("Handheld.Vibrate()", game.Run("click Shake"));
		Assert.Equal(0.3f, GameSession.Stats.GetShakePoints());
	}

	[Fact]
	public void AGiantCoinShakesTheBoardOnItsFirstHitOnly()
	{
		using GameSession game = new GameSession();
		game.Play();
		// Only the first hit on the table shakes the board.
		Assert.Contains("iTween.ShakePosition(Table, (0.26, 0.13, 0), 0.5)", game.Run("hit GiantCoin Table"));
		Assert.DoesNotContain("ShakePosition", game.Run("hit GiantCoin Table"));
		Assert.Equal(1, GameSession.Stats.GetShakePoints());
	}

	[Fact]
	public void AWallCoinIsSpentWithTheWallSound()
	{
		using GameSession game = new GameSession();
		// Each click spends one wall coin; at 0 WallDisabled shows and the button is hidden.
		game.Play().Run("click ActivateWallCoin");
		Assert.Equal("1", GameSession.Find<UILabel>("WallCount").text);
		Assert.Equal("wallSound", GameSession.Script<SoundController>().audio.clip.name);
		game.Run("click ActivateWallCoin");
		Assert.Equal(0, GameSession.Stats.GetWallCoinCount());
		Assert.True(GameObject.Find("WallDisabled").active);
		Assert.Contains("no visible button ActivateWallCoin", game.Run("click ActivateWallCoin"));
	}

	[Fact]
	public void TheGuttersGlowInBucketModeTheRimFadesAndTheArrowsBob()
	{
		using GameSession game = new GameSession();
		game.Play();
		Renderer gutter = GameObject.Find("gutter_left").renderer;
		Color rest = gutter.sharedMaterial.color;
		// The glow changes the material both gutters share, and turning it off restores the
		// resting colour at once, with no wait.
		GameSession.Post("GutterGlowNotification", true);
		game.Run("wait 0.3");
		Assert.NotEqual(rest, gutter.sharedMaterial.color);
		Assert.Equal(gutter.sharedMaterial, GameObject.Find("gutter_right").renderer.sharedMaterial);
		GameSession.Post("GutterGlowNotification", false);
		Assert.Equal(rest, gutter.sharedMaterial.color);

		// The arrows must move within 0.5 seconds while staying between -10 and 10 on y.
		Assert.True(GameObject.Find("Rim").renderer.material.floats["_AllPower"] < 0);
		float y = GameObject.Find("Arrows").transform.localPosition.y;
		game.Run("wait 0.5");
		Assert.NotEqual(y, GameObject.Find("Arrows").transform.localPosition.y);
		Assert.InRange(GameObject.Find("Arrows").transform.localPosition.y, -10, 10);
	}

	[Fact]
	public void OnAnIPhone5TheLoadingImageAndTheStarsAreItsOwn()
	{
		using GameSession game = new GameSession(device: "iphone5");
		Assert.True(GameSession.Find<UISprite>("LoadingIphone5").active);
		game.Play();
		Assert.Equal(new Vector3(1.2f, 1.17f, 1), GameObject.Find("Stars").transform.localScale);
	}
}
