/*
 * Runs whole game sessions through scripted commands such as shake, click, wait and show, and
 * checks the printed text, the player's stats and static game state afterwards. Server data is
 * prepared before a session starts: ServerData edits a named JSON file through a callback. The
 * prize and open-challenge tests pass earlier data as a third argument to add a second edit to it.
 * Each test makes its own session in a using declaration, so the session is disposed when the test
 * ends.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The player's progress: the daily challenge, levels, the rate-app dialog, analytics and the
// leaderboard.
public class ProgressTests
{
	// The server's data with today's challenge paying one reward of this type and item.
	static string TodaysReward(int type, int item)
	{
		// Only the first entry of dailyChallenges is edited, so the tests using this helper rely
		// on that entry being the current day's challenge. One reward of amount one keeps the
		// payout to a single item of the given type.
		return GameSession.ServerData("metadata.json", meta =>
		{
			JsonNode today = meta["dailyChallenges"][0];
			today["noOfRewards"] = 1;
			today["rewardType"] = type;
			today["rewardItem"] = item;
			today["rewardAmount"] = 1;
			today["rewardImage"] = "4";
		});
	}

	[Fact]
	public void ShakingCompletesTodaysChallengeWhoseRewardsAreClaimedOnClosing()
	{
		using GameSession game = new GameSession();
		string shown = game.Play().Run("shake", "click DailyChallenge", "show");
		Assert.Contains("label DailyChallenge/ClaimText: claim", shown);
		Assert.Contains("label DailyChallenge/Progress: 100 % Done", shown);
		Assert.Contains("label DailyChallenge/TaskName3: Shake It", shown);
		Assert.Matches(@"label DailyChallenge/TimeLeft: \d+:\d+:\d+", shown);
		Assert.True(new[] { "Tick1", "Tick2", "Tick3" }.All(t => GameObject.Find(t) != null));

		// Claiming grants the xp at once, 0 to 20, while the 100 coins arrive only once the reward
		// window closes: 150 before, 250 after.
		string reward = game.Run("click ClaimBtn", "show");
		Assert.Contains("label DailyChallengeReward/RewardMsg1: 100", reward);
		Assert.Contains("label DailyChallengeReward/RewardMsg2: 20", reward);
		Assert.Equal(20, GameSession.Stats.GetXp());
		// Ticking the share box before closing calls the login and queues exactly one pending
		// post.
		Assert.Contains("FacebookHandler.Login()", game.Run("click ShareCheck", "click DailyChallengeReward/close-btn", "wait 1"));
		Assert.Equal(250, GameSession.Stats.GetCoins());
		Assert.Single(GameStateController.facebookPendingPost);

		// Opening the challenge again after the claim shows a dialog instead of the window, so a
		// challenge pays only once.
		Assert.Contains("label Dialog/Msg: " + StringConstants.DAILY_CHALLENGE_CLAIMED, game.Run("click DailyChallenge", "show"));
	}

	[Fact]
	public void AnOpenChallengeShowsItsProgressAndClosesWithoutAReward()
	{
		// With half a shake point, one shake leaves the shake task unfinished, so progress stays
		// at 0 % and the button reads ok rather than claim.
		string data = GameSession.Player(p => p["shakePoints"] = 0.5);
		GameSession.ServerData("metadata.json", meta => meta["dailyChallengeTasks"][0]["image"] = "20", data);
		using GameSession game = new GameSession(data);
		string shown = game.Play().Run("shake", "click DailyChallenge", "show");
		Assert.Contains("label DailyChallenge/ClaimText: ok", shown);
		Assert.Contains("label DailyChallenge/Progress: 0 % Done", shown);
		// Ok on an unfinished challenge only closes the window: coins stay at the starting 150 and
		// xp at 0.
		Assert.Contains("panels: HUD", game.Run("click ClaimBtn", "show"));
		Assert.Equal(new[] { 150, 0 }, new[] { GameSession.Stats.GetCoins(), GameSession.Stats.GetXp() });
	}

	[Fact]
	public void WithoutAChallengeForTodayTheGameSaysSo()
	{
		string data = GameSession.ServerData("metadata.json", meta =>
		{
			// Moving every challenge one day later leaves no entry for the current day.
			foreach (JsonNode challenge in meta["dailyChallenges"].AsArray())
				challenge["day"] = (int)challenge["day"] + 1;
		});
		using GameSession game = new GameSession(data);
		Assert.Contains("label Dialog/Msg: " + StringConstants.NO_DAILY_CHALLENGE, game.Play().Run("click DailyChallenge", "show"));
	}

	[Fact]
	public void APrizeChallengeGivesThePrizeOfTheSetTheyHoldFewestOf()
	{
		string data = TodaysReward(Constants.CHALLENGE_REWARD_TYPE_PRIZE, 105);
		// The player already holds two of prize 105,1 and none of 105,2, so the reward goes to
		// 105,2. RewardMsg1 then shows the prize's name rather than an amount.
		GameSession.ServerData("state.json", state => state["player"]["prizes"] = JsonNode.Parse("{\"105,1\":2}"), data);
		using GameSession game = new GameSession(data);
		string shown = game.Play().Run("shake", "click DailyChallenge", "click ClaimBtn", "show");
		Assert.Contains("label DailyChallengeReward/RewardMsg1: Blue Pinwheel", shown);
		Assert.NotNull(GameObject.Find("PrizeImage105"));
		Assert.Equal(1, GameStateController.GetGameStateController().GetGameState().GetPrizeCount("105,2"));
	}

	[Fact]
	public void AMomentChallengeSavesTheMomentWithoutARewardWindow()
	{
		using GameSession game = new GameSession(TodaysReward(Constants.CHALLENGE_REWARD_TYPE_KIIP_MOMENT, 0));
		// For this reward type the claim sends the analytics event and saves the moment, and the
		// HUD returns at once without a reward window.
		string claimed = game.Play().Run("shake", "click DailyChallenge", "click ClaimBtn");
		Assert.Contains("Kiip.saveMoment(Daily Challenge Moment)", claimed);
		Assert.Contains("Apsalar.SendEvent(Daily Challenge Reward Claimed)", claimed);
		Assert.Contains("panels: HUD", game.Run("show"));
		Assert.True(DailyChallengeController.GetDailyChallengeController().IsChallengeClaimed());
	}

	[Fact]
	public void ReachingLevel5LevelsUpTheHudAndShowsTheLeaderboardButton()
	{
		using GameSession game = new GameSession(GameSession.Player(p => { p["level"] = 4; p["xp"] = 170; }));
		// Level 4 requires 175 xp (see the level table in RuleTests), so 170 is five short. Below
		// level 5 the leaderboard button does not exist.
		game.Play();
		Assert.Null(GameObject.Find("Leaderboard"));
		// 170 + 5 reaches 175, so the level becomes 5 at once, without running a session step.
		GameStateController.GetGameStateController().IncrementXp(5);
		Assert.Equal("level : 5", GameSession.Find<UILabel>("Level").text);
		Assert.Contains("label LevelUp/LevelText: level 5", game.Run("show"));
		// Levels 1 to 5 are reported as one range.
		Assert.Contains("Apsalar.SendEvent(Level Up 1-5, Level Number, 5)", game.Output);
		Assert.Equal("levelUpSound", GameSession.Script<SoundController>().audio.clip.name);
		Assert.True(GameSession.Find<UIImageButton>("Leaderboard").active);
	}

	[Fact]
	public void TheRateDialogComesByItsTimerAndYesOpensTheLinkForGood()
	{
		using GameSession game = new GameSession(GameSession.ServerData("config.json", c => c["rateApp"]["interval"] = 60));
		// The interval counts seconds: after 60 of them the rate dialog takes the place of the
		// HUD.
		string shown = game.Play().Run("wait 60", "show");
		Assert.Contains("panels: RateAppDialog", shown);
		Assert.Contains("label RateAppDialog/Message: Enjoying the game? Please take a moment to rate it.", shown);
		Assert.Contains("Application.OpenURL(https://store.example/app/pusher)", game.Run("click YesBtn"));
		// Yes stores the done flag, so 120 more seconds, two intervals, bring no dialog.
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.RATE_APP_DONE));
		Assert.Contains("panels: HUD", game.Run("wait 120", "show"));
	}

	[Fact]
	public void NoClosesTheRateDialogUntilItsNextTime()
	{
		using GameSession game = new GameSession(GameSession.ServerData("config.json", c => c["rateApp"]["interval"] = 60));
		// No only closes the dialog and resumes play. The timer keeps running, so another 60
		// seconds bring the dialog back.
		Assert.Contains("panels: HUD", game.Play().Run("wait 60", "click NoBtn", "show"));
		Assert.True(GameStateController.isGameRunning);
		Assert.Contains("panels: RateAppDialog", game.Run("wait 60", "show"));
	}

	[Fact]
	public void OnAnIPadYesOpensTheHdLink()
	{
		using GameSession game = new GameSession(GameSession.ServerData("config.json", c => c["rateApp"]["interval"] = 60), device: "ipad");
		// The device option makes the session an iPad, which switches the link to its HD form.
		Assert.Contains("Application.OpenURL(https://store.example/app/pusher-hd)", game.Play().Run("wait 60", "click YesBtn"));
	}

	[Fact]
	public void TheGameReportsLaunchesPurchasesAndChallenges()
	{
		using GameSession game = new GameSession();
		game.Play().Run("shake");
		// A purchase is simulated by posting the notification with the coin count as its data.
		GameSession.Post("InAppEvent", "250");
		Assert.Contains("Apsalar.SendEvent(Game Launch, Device ID, " + SystemInfo.deviceUniqueIdentifier + ")", game.Output);
		Assert.Contains("Apsalar.SendEvent(Daily Challenge Completed)", game.Output);
		Assert.Contains("Apsalar.SendEvent(InApp Purcahsed, Number of Coins, 250)", game.Output);
	}

	[Fact]
	public void LevelUpsAreReportedInRangesThatWidenWithTheLevel()
	{
		using GameSession game = new GameSession();
		game.Play();
		foreach (int level in new[] { 50, 51, 100, 101 })
		{
			// A table entry for each level is added before the level is set and the level-up is
			// posted. The asserted ranges show bands of five up to 50, of ten up to 100 and of 25
			// past 100.
			MetaDataController.GetMetaDataController().AddNewLevel(new Level(level * 100, level, 40));
			GameSession.Stats.SetLevel(level);
			GameSession.Post("LevelUpEvent");
		}
		foreach (string range in new[] { "46-50, Level Number, 50", "51-60, Level Number, 51", "91-100, Level Number, 100", "101-125, Level Number, 101" })
			Assert.Contains("Apsalar.SendEvent(Level Up " + range + ")", game.Output);
	}

	[Fact]
	public void AtLevel5TheLeaderboardButtonOpensTheOverlay()
	{
		using GameSession game = new GameSession(GameSession.Player(p => { p["level"] = 5; p["xp"] = 200; }));
		// A player who starts at level 5 has the button from the start, and clicking it opens the
		// overlay.
		Assert.Contains("AGSLeaderboardsClient.ShowLeaderboardsOverlay()", game.Play().Run("click Leaderboard"));
	}
}
