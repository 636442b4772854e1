/*
 * These tests run the loading scene against the server, which answers from a data folder;
 * GameSession.ServerData gives a test its own copy with a file changed or removed. A second
 * GameSession on the first one's DataFolder relaunches over the files stored before, and one given
 * the first one's server URL gets the states that server saved. Play waits 35 seconds and checks
 * that the game scene is loaded.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The loading scene and the update offer against the server stand-in.
public class LoadingTests
{
	[Fact]
	public void FirstLaunchStoresTheServersDataAndLoadsTheGameScene()
	{
		using GameSession game = new GameSession();
		Assert.True(GameSession.Find<UISprite>("LoadingGeneral").active);
		Assert.False(GameSession.Find<UISprite>("LoadingIpad").active);
		game.Run("wait 10");
		// After 10 seconds the bar is partway, between 40 and 95 percent.
		float percent = float.Parse(GameSession.Find<UILabel>("Percent").text.TrimEnd('%'));
		Assert.InRange(percent, 40, 95);

		game.Play();
		// The data folder's config.txt, metadata.txt and game.txt hold what the server sent.
		Assert.Contains("\"metaDataVersionNo\":1", game.Stored("config.txt"));
		Assert.Contains("\"dailyChallenges\"", game.Stored("metadata.txt"));
		Assert.Contains("\"coins\":150", game.Stored("game.txt"));
		Assert.Contains("label HUD/CoinBank: 150", game.Run("show"));
		// The server stamps serverTime with its own clock as it answers, so the game's offset
		// stays within 2 seconds.
		Assert.InRange(GameStateController.deltaServerTime, -2, 2);
	}

	[Fact]
	public void MetadataThatFailedToDownloadIsFetchedOnTheNextLaunch()
	{
		// An edit that changes nothing just copies the server data; with metadata.json deleted,
		// the server fails to read it and answers getMetadata with status 5000.
		string data = GameSession.ServerData("config.json", c => { });
		File.Delete(Path.Combine(data, "metadata.json"));
		string folder;
		using (GameSession failed = new GameSession(data))
		{
			folder = failed.DataFolder;
			failed.Run("wait 35", "quit");
		}
		using GameSession game = new GameSession(dataFolder: folder);
		game.Play();
		Assert.Contains("\"dailyChallenges\"", game.Stored("metadata.txt"));
	}

	[Fact]
	public void TheLoadingBarStopsAt95Percent()
	{
		using GameSession game = new GameSession();
		// Even with workDone at 99, one frame shows the bar held at 95%.
		UpdateLoading.workDone = 99;
		Engine.Frame();
		Assert.Equal("95%", GameSession.Find<UILabel>("Percent").text);
	}

	[Fact]
	public void NoToANewerBuildHidesTheOfferAndLoadsTheGameScene()
	{
		// A buildVersion of 2 brings up the update offer within a second.
		string data = GameSession.ServerData("config.json", c => c["UpdateParams"]["buildVersion"] = "2");
		using GameSession game = new GameSession(data);
		Assert.Contains("panels: UpdatePopup", game.Run("wait 1", "show"));
		Assert.Contains("clicked UpdatePopup/NoBtn", game.Run("click NoBtn"));
		Assert.DoesNotContain("UpdatePopup", game.Run("show"));
		game.Play();
	}

	[Fact]
	public void AForcedUpdateOffersOnlyYesWhichOpensTheStoreAndQuits()
	{
		string data = GameSession.ServerData("config.json", c =>
		{
			c["UpdateParams"]["buildVersion"] = "2";
			// forceUpdate 1 hides NoBtn; Yes opens the store and quits, and 40 seconds later the
			// game scene still has not loaded.
			c["UpdateParams"]["forceUpdate"] = 1;
		});
		using GameSession game = new GameSession(data);
		Assert.Contains("no visible button NoBtn", game.Run("wait 1", "click NoBtn"));
		string yes = game.Run("click YesBtn");
		Assert.Contains("Application.OpenURL(https://store.example/app/pusher)", yes);
		Assert.Contains("the game has quit", yes);
		game.Run("wait 40");
		Assert.Equal("LoadingScene", Engine.loadedLevel);
	}

	[Fact]
	public void AnOfflineFirstLaunchSaysTheGameCouldNotLoad()
	{
		using GameSession game = new GameSession(online: false);
		// Offline with nothing stored, loading never finishes, and the percent label shows the
		// failure text.
		game.Run("wait 40");
		Assert.Equal("LoadingScene", Engine.loadedLevel);
		Assert.Contains("label Percent: Oops! Unable to load game.", game.Run("show"));
	}

	[Fact]
	public void AnOfflineLaunchPlaysTheStoredGame()
	{
		string folder;
		using (GameSession first = new GameSession())
		{
			first.Play().Run("tap 0 -3");
			folder = first.DataFolder;
		}
		using GameSession game = new GameSession(dataFolder: folder, online: false);
		// The offline relaunch reaches the game scene within one second, from the files the first
		// session stored.
		game.Run("wait 1");
		Assert.Equal(LoadingScene.GAME_SCENE, Engine.loadedLevel);
		Assert.Equal(150, GameSession.Stats.GetCoins());
	}

	[Fact]
	public void AStoredGameWithMoreXpThanTheServersIsKept()
	{
		string folder;
		using (GameSession first = new GameSession())
		{
			first.Play();
			// The 10 XP is saved only locally, and the relaunch keeps that state over the
			// server's.
			GameStateController.GetGameStateController().IncrementXp(10);
			Utility.SaveGameLocally(Utility.PrepareGameState().stringify());
			folder = first.DataFolder;
		}
		using GameSession game = new GameSession(dataFolder: folder);
		game.Play();
		Assert.Equal(10, GameSession.Stats.GetXp());
	}

	[Fact]
	public void AStateUploadedBySaveTimersComesBackFromTheServer()
	{
		using GameSession first = new GameSession();
		// Two drops leave 148; after 300 seconds that is in game.txt, and after 300 more a
		// saveGameStats request has reached the server.
		first.Play().Run("tap 0 -3", "tap 1 -3", "wait 300");
		Assert.Contains("\"coins\":148", first.Stored("game.txt"));
		first.Run("wait 300");
		Assert.Contains(first.Host.Server.Received(), r => (string)r["method"] == "saveGameStats");

		using GameSession second = new GameSession(serverUrl: first.Host.Server.Url);
		second.Play();
		Assert.Equal(148, GameSession.Stats.GetCoins());
	}

	[Fact]
	public void APendingPurchaseIsSentForVerificationAndStaysPending()
	{
		string folder = GameSession.NewFolder();
		// The server answers every verification as unverified, so no coins are added, the product
		// stays in transactionHash and inapp.txt keeps its text.
		string pending = "{\"com.dozerstudio.pusher.coins250\":{\"transactionId\":\"t-1\",\"receipt\":\"cmVjZWlwdA==\"}}";
		File.WriteAllText(Path.Combine(folder, "inapp.txt"), pending);
		using GameSession game = new GameSession(dataFolder: folder);
		game.Play().Run("wait 20");
		Assert.Contains(game.Host.Server.Received(), r => (string)r["method"] == "verifyInAppPurchase" && (string)r["transactionId"] == "t-1");
		Assert.Equal(150, GameSession.Stats.GetCoins());
		Assert.True(MetaDataController.transactionHash.ContainsKey("com.dozerstudio.pusher.coins250"));
		Assert.Equal(pending, game.Stored("inapp.txt"));
		// A product id the metadata does not list gives 0 coins.
		Assert.Equal(0, MetaDataController.GetMetaDataController().GetCoins("com.dozerstudio.pusher.unknown"));
	}
}
