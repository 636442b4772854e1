/*
 * Checks the shared machinery beneath the screens. Notifications posted by name reach private
 * handlers and coroutine handlers, observers are kept once per name and dropped when destroyed,
 * and timer events fire once or repeat. Stored state survives a save and an offline restart, and
 * xp crosses level boundaries. Tests that need no game reset the engine and use a bare Counter,
 * whose private Tick is the target of posts and timers.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// A script of the tests' own that counts the calls of its private method.
public class Counter : MonoBehaviour
{
	public int calls;

	void Tick()
	{
		// Tick is private, so any call it counts shows that posts and timers reach non-public
		// methods by name.
		calls++;
	}
}

// The rules the game's own classes keep: notifications, timers, the stored state, levels.
public class RuleTests
{
	static Counter NewCounter()
	{
		// Resets the engine without starting a game, so the counter starts in a fresh engine.
		Engine.Reset();
		return new GameObject("Counter").AddComponent<Counter>();
	}

	[Fact]
	public void APostReachesAPrivateHandlerAndHandsOnItsData()
	{
		using GameSession game = new GameSession();
		game.Play();
		DailyChallengeController.GetDailyChallengeController().UpdateDailyChallengeStatus(Constants.TASK_TYPE_SHAKE_METER, Constants.NO_ITEM_TYPE, 1);
		Assert.Equal(445, GameObject.Find("TaskPopup3").transform.localScale.x);

		// The text before the semicolon becomes the message, and a 1 after it shows the
		// congratulations sprite; a 0 is posted elsewhere.
		GameSession.Post("ShowStatusDialog", "Hello there;1");
		Assert.Equal("Hello there", GameSession.Find<UILabel>("Msg").text);
		Assert.True(GameSession.Find<UISprite>("Congrats").active);
	}

	[Fact]
	public void AnIEnumeratorHandlerRunsAsACoroutine()
	{
		using GameSession game = new GameSession();
		game.Play();
		GameStateController.prizeRedeemCoinReward = 40;
		// The handler runs as a coroutine: the +40 label appears at once, but the coins rise from
		// 150 to 190 only after a second, and the field is then reset to -1.
		GameSession.Post("PrizeRedeemCoinReward");
		Assert.Equal("+40", GameSession.Find<UILabel>("CoinAdd").text);
		Assert.Equal(150, GameSession.Stats.GetCoins());
		game.Run("wait 1");
		Assert.Equal(190, GameSession.Stats.GetCoins());
		Assert.Equal(-1, GameStateController.prizeRedeemCoinReward);
	}

	[Fact]
	public void AnObserverIsCalledOnceAndDroppedOnceDestroyed()
	{
		Counter counter = NewCounter();
		NotificationCenter.DefaultCenter().AddObserver(counter, "Tick");
		// Adding the same observer twice for one name still gives one call per post.
		NotificationCenter.DefaultCenter().AddObserver(counter, "Tick");
		GameSession.Post("Tick");
		Assert.Equal(1, counter.calls);
		Object.Destroy(counter.gameObject);
		// Once the object is destroyed, the post reaches nobody. A name with no observers is
		// posted without error.
		GameSession.Post("Tick");
		GameSession.Post("Nobody listens to this");
		Assert.Equal(1, counter.calls);
	}

	[Fact]
	public void ATimerEventFiresOnceOrRepeats()
	{
		Counter once = NewCounter();
		Counter repeated = new GameObject("Repeated").AddComponent<Counter>();
		TimerController.GetTimerController().RegisterEvent(new TimeEvent(once, "Tick", false, 2));
		TimerController.GetTimerController().RegisterEvent(new TimeEvent(repeated, "Tick", true, 2));
		// Both events use a 2 second interval over 5 seconds: the one-shot fires at 2 only, the
		// repeating one at 2 and 4.
		Engine.RunFor(5);
		Assert.Equal(1, once.calls);
		Assert.Equal(2, repeated.calls);
	}

	[Fact]
	public void RegisteringATimerEventTwiceDoesNotDoubleIt()
	{
		Counter counter = NewCounter();
		TimeEvent tick = new TimeEvent(counter, "Tick", true, 2);
		TimerController.GetTimerController().RegisterEvent(tick);
		Engine.RunFor(1);
		// Registering the same event again after 1 second keeps a single entry, so 5 seconds in
		// all give two calls, not more. After unregistering there are no further calls.
		TimerController.GetTimerController().RegisterEvent(tick);
		Engine.RunFor(4);
		Assert.Equal(2, counter.calls);
		TimerController.GetTimerController().UnRegisterEvent(tick);
		Engine.RunFor(4);
		Assert.Equal(2, counter.calls);
	}

	[Fact]
	public void TheStoredGameStateReadsBackWithTheSameFigures()
	{
		string data = GameSession.ServerData("state.json", state =>
		{
			// Coins, xp and level differ from a new player's 150, 0 and 1, so a figure that was
			// not saved and read back would show.
			state["player"]["player"] = JsonNode.Parse("{\"deviceId\":\"\",\"gameId\":\"\",\"adId\":\"a-9\",\"coins\":123,\"xp\":70,"
				+ "\"level\":3,\"wallCoins\":4,\"shakePoints\":0.5,\"silverRate\":7,\"slotCards\":9}");
			state["player"]["prizes"] = JsonNode.Parse("{\"101,2\":3}");
		});
		string folder;
		string[] ids;
		using (GameSession first = new GameSession(data))
		{
			first.Play();
			GameState loaded = GameStateController.GetGameStateController().GetGameState();
			// The device and game ids are read after loading rather than taken from the JSON, so
			// the assert compares whatever the game holds once loaded.
			ids = new[] { loaded.GetDeviceId(), loaded.GetGameId(), "a-9" };
			// The state is saved the way the game saves it. The session is then disposed, and a
			// second one starts offline on the same data folder, so every asserted value must come
			// from the saved file.
			Utility.SaveGameLocally(Utility.PrepareGameState().stringify());
			folder = first.DataFolder;
		}
		using GameSession game = new GameSession(dataFolder: folder, online: false);
		game.Run("wait 1");
		UserStats stats = GameSession.Stats;
		GameState state = GameStateController.GetGameStateController().GetGameState();
		Assert.Equal(new object[] { 123, 70, 3, 4, 0.5f, 7, 9 },
			new object[] { stats.GetCoins(), stats.GetXp(), stats.GetLevel(), stats.GetWallCoinCount(), stats.GetShakePoints(), stats.GetBasicToSilverRate(), stats.GetSlotCard() });
		Assert.Equal(ids, new[] { state.GetDeviceId(), state.GetGameId(), state.GetAdId() });
		Assert.Equal(3, state.GetPrizeCount("101,2"));
	}

	[Fact]
	public void XpPastTheRequirementLevelsUpOnceWithItsPosts()
	{
		using GameSession game = new GameSession();
		game.Play();
		// 24 xp is one short of level 1's requirement of 25. Six more make 30, one level up, which
		// leaves the bar at 30 of level 2's 65.
		GameStateController.GetGameStateController().IncrementXp(24);
		Assert.Equal(1, GameSession.Stats.GetLevel());
		GameStateController.GetGameStateController().IncrementXp(6);
		Assert.Equal(2, GameSession.Stats.GetLevel());
		// Exactly one level-up event is sent for the single crossing.
		Assert.Single(Regex.Matches(game.Output, @"Apsalar\.SendEvent\(Level Up 1-5, Level Number, 2\)"));
		Assert.Equal("level : 2", GameSession.Find<UILabel>("Level").text);
		Assert.Equal("30/65", GameSession.Find<UILabel>("XP").text);
		Assert.Equal("levelUpSound", GameSession.Script<SoundController>().audio.clip.name);
		Assert.Contains("label LevelUp/LevelText: level 2", game.Run("show"));
	}

	[Fact]
	public void ALevelUpWhileAWindowIsOpenWaitsForTheDialogsOk()
	{
		using GameSession game = new GameSession();
		game.Play().Run("click Menu");
		// While the menu is open, the level-up window is held back, and the pending level is kept
		// in prefs as a string.
		GameStateController.GetGameStateController().IncrementXp(25);
		Assert.DoesNotContain("LevelUp", game.Run("show"));
		Assert.Equal("2", PlayerPrefs.GetString(Constants.SHOW_LEVEL_UP));

		GameSession.Post("ShowStatusDialog", "Well played;0");
		// Ok on a status dialog shows the held level-up and clears the stored level.
		game.Run("click OkBtn");
		Assert.Contains("label LevelUp/LevelText: level 2", game.Run("show"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString(Constants.SHOW_LEVEL_UP));
	}

	[Fact]
	public void UnreadableGameDataShowsTheOopsDialogWhoseOkQuits()
	{
		string folder;
		using (GameSession first = new GameSession())
		{
			folder = first.Play().DataFolder;
		}
		// Overwrites the saved game with broken JSON, so the offline start cannot parse it.
		File.WriteAllText(Path.Combine(folder, "game.txt"), "{\"player\": not json");
		using GameSession game = new GameSession(dataFolder: folder, online: false);
		string shown = game.Run("wait 1", "show");
		Assert.Contains("panels: Dialog", shown);
		Assert.Contains("label Dialog/Msg: Oops! Unable to load game.", shown);
		Assert.True(JsonParser.haveCatchDone);
		// Ok on this dialog quits the game instead of closing the dialog.
		Assert.Contains("the game has quit", game.Run("click OkBtn"));
	}

	[Fact]
	public void TheLevelTableOfGameDataLoadingTakesThePlaceOfTheServers()
	{
		string data = GameSession.ServerData("metadata.json", meta =>
		{
			// Every server requirement is multiplied by ten, yet the asserted values are the
			// unscaled 25, 65, 115, 175 and 2450. This shows the level table is taken from the
			// game data and not from the server.
			foreach (JsonNode level in meta["levels"].AsArray())
				level["requiredXP"] = (int)level["requiredXP"] * 10;
		});
		using GameSession game = new GameSession(data);
		game.Play();
		MetaDataController levels = MetaDataController.GetMetaDataController();
		Assert.Equal(new[] { 25, 65, 115, 175, 2450 }, Enumerable.Range(1, 5).Select(n => levels.GetLevelMetaData(n).GetRequiredXp()));
		Assert.Equal(35, levels.GetLevelMetaData(4).GetRegenLimit());
	}
}
