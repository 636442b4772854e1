/*
 * Sends server and native-plugin callbacks into a running session by object and method name, and
 * checks the coins, dialogs and stored values they leave. It also reads the game-center ids from
 * prefs, and the game type given to the offer wall on a phone and on a tablet.
 */
using UnityEngine;
using Xunit;

// What the server and the native plugins call back, the game-center ids and the game type handed
// to the offer wall.
public class ServiceTests
{
	[Fact]
	public void AnAppEngageRewardIsCreditedAndAnnounced()
	{
		using GameSession game = new GameSession();
		// The callback's argument is the coin count: 40 added to the starting 150 gives 190.
		string sent = game.Play().Run("send NetworkHandler OnAppEngageRewardCallBack 40", "show");
		Assert.Contains("label Dialog/Msg: Congratulations! 40 coins have been added to your Coin Bank", sent);
		Assert.Contains("Apsalar.SendEvent(Earn Free Coins, Free Coin Event, AppEngage, No of Coins, 40)", sent);
		Assert.Equal(190, GameSession.Stats.GetCoins());
	}

	[Fact]
	public void CoinsFromOffersAreCreditedOnce()
	{
		using GameSession game = new GameSession();
		Assert.Contains("label Dialog/Msg: Congratulations! 20 coins have been added", game.Play().Run("send NetworkHandler GetStatsRequest", "wait 0.1", "show"));
		// The first stats request credits 20 coins and shows a dialog. A second one credits
		// nothing and shows no dialog, so coins end at 170.
		game.Run("click OkBtn", "send NetworkHandler GetStatsRequest", "wait 0.1");
		Assert.Equal(170, GameSession.Stats.GetCoins());
		Assert.Contains("panels: HUD", game.Run("show"));
	}

	[Fact]
	public void TheServerTimeIsStored()
	{
		using GameSession game = new GameSession();
		NetworkHandler network = GameSession.Script<NetworkHandler>();
		// The coroutine is started directly, without Play. The stored server time must be exactly
		// ten digits.
		network.StartCoroutine(network.GetServerTime(Constants.BASE_URL + "/state", "{\"method\":\"getConfigs\"}"));
		game.Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.IS_SERVER_TIME));
		Assert.Matches(@"^\d{10}$", PlayerPrefs.GetString(Constants.SERVER_TIME));
	}

	[Fact]
	public void TheGameCenterIdsComeFromTheStoredValues()
	{
		using GameSession game = new GameSession();
		game.Play();
		GameCenterHandler gameCenter = GameSession.Script<GameCenterHandler>();
		Assert.Equal(new[] { "", "" }, new[] { gameCenter.GetUserID(), gameCenter.GetUserName() });
		// Values set after the first read are returned, so the handler reads the prefs on every
		// call.
		PlayerPrefs.SetString("game_center_user_id", "G:1234");
		PlayerPrefs.SetString("game_center_user_name", "Ada");
		Assert.Equal(new[] { "G:1234", "Ada" }, new[] { gameCenter.GetUserID(), gameCenter.GetUserName() });
	}

	[Fact]
	public void TheOfferWallPluginIsToldTheGameType()
	{
		// The two sessions differ only by device, which changes the game type passed to the plugin
		// from coindozer to coindozerhd.
		using (GameSession phone = new GameSession())
			Assert.Contains("TapjoySample.initialize(coindozer)", phone.Play().Output);
		using GameSession tablet = new GameSession(device: "ipad");
		Assert.Contains("TapjoySample.initialize(coindozerhd)", tablet.Play().Output);
	}
}
