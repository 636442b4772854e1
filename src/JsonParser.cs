using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Reads the stored files into MetaDataController and GameStateController. Data that cannot be
/// read sets haveCatchDone and tells the player the game could not load; the dialog's OK quits.
/// </summary>
[Serializable]
public class JsonParser
{
	[NonSerialized]
	public static bool haveCatchDone = false;

	private void ShowLoadError(Exception exception)
	{
		Debug.Log("Unable to read the game data: " + exception.Message);
		haveCatchDone = true;
		NotificationCenter.DefaultCenter().PostNotification(null, "ShowStatusDialog", StringConstants.OOPS_UNABLE_TO_LOAD_GAME + ";0");
	}

	/// <summary>
	/// config.txt, the server's getConfigs answer: the game configuration and the rate-app modal,
	/// whose data comes as a JSON string.
	/// </summary>
	public virtual void ParseProbabilityTable(string configJson)
	{
		try
		{
			JSONNode data = JSON.Parse(configJson)["data"];
			JSONNode rateApp = JSON.Parse(data["rateApp"].Value);
			RateAppModal rateAppModal = new RateAppModal(rateApp["message"].Value, rateApp["appLink"].Value, rateApp["appLink2"].Value,
				rateApp["appLinkHD"].Value, rateApp["appLinkHD2"].Value, rateApp["interval"].AsInt);
			MetaDataController.GetMetaDataController().SetConfig(
				new GameConfiguration(data["coinRegenInterval"].AsInt, data["vungleCoinPayout"].AsInt, rateAppModal));
		}
		catch (Exception e)
		{
			ShowLoadError(e);
		}
	}

	/// <summary>
	/// metadata.txt, the server's getMetadata answer; today's daily challenge is handed to its
	/// controller.
	/// </summary>
	public virtual void ParseMetaData(string metaDataJson)
	{
		try
		{
			JSONNode data = JSON.Parse(metaDataJson)["data"];
			MetaDataController metaDataController = MetaDataController.GetMetaDataController();
			Array items = new Array();
			JSONNode node = data["inApp"];
			for (int i = 0; i < node.Count; i++)
			{
				string extraVolume = node[i]["extraVolume"].Value;
				items.Add(new InAppItem(node[i]["productIdentifier"].Value, node[i]["rewardAmount"].AsInt, node[i]["displayOrder"].AsInt,
					node[i]["isSaleEnabled"].AsInt, extraVolume.Length > 0 ? extraVolume : "undefined"));
			}
			metaDataController.SetInApp(items);

			items = new Array();
			node = data["prizes"];
			for (int i = 0; i < node.Count; i++)
			{
				items.Add(new PrizeItem(node[i]["type"].AsInt, node[i]["key"].AsInt, node[i]["name"].Value));
			}
			metaDataController.SetPrizeItems(items);

			items = new Array();
			node = data["tableItems"];
			for (int i = 0; i < node.Count; i++)
			{
				items.Add(new TableItem(node[i]["type"].Value + "," + node[i]["key"].Value));
			}
			metaDataController.SetTableItems(items);

			items = new Array();
			node = data["specialCoins"];
			for (int i = 0; i < node.Count; i++)
			{
				items.Add(new SpecialCoinItem(node[i]["type"].Value + "," + node[i]["key"].Value, node[i]["name"].Value));
			}
			metaDataController.SetSpecialCoinItems(items);

			metaDataController.SetGameLevels(ReadLevels(data["levels"]));

			items = new Array();
			node = data["dailyChallengeTasks"];
			for (int i = 0; i < node.Count; i++)
			{
				items.Add(new DailyChallengeTask(node[i]["taskId"].AsInt, node[i]["name"].Value, node[i]["description"].Value, node[i]["type"].AsInt,
					node[i]["item"].AsInt, node[i]["quantity"].AsInt, 0, node[i]["image"].Value, 0));
			}
			metaDataController.SetDailyChallengeTasks(items);

			items = new Array();
			node = data["dailyChallenges"];
			for (int i = 0; i < node.Count; i++)
			{
				// Task ids first point at themselves; linking puts the task objects in their place.
				Hashtable taskRecord = new Hashtable();
				for (int t = 0; t < node[i]["tasks"].Count; t++)
				{
					taskRecord[node[i]["tasks"][t].AsInt] = node[i]["tasks"][t].AsInt;
				}
				items.Add(new DailyChallenge(node[i]["date"].Value, node[i]["description"].Value, 0, node[i]["rewardType"].AsInt,
					node[i]["rewardItem"].AsInt, node[i]["rewardAmount"].AsInt, node[i]["rewardImage"].Value, taskRecord,
					node[i]["rewardType2"].AsInt, node[i]["rewardItem2"].AsInt, node[i]["rewardAmount2"].AsInt, node[i]["rewardImage2"].Value,
					node[i]["noOfRewards"].AsInt));
			}
			metaDataController.SetDailyChallenges(items);
			metaDataController.LinkDailyChallengeTasksWithDailyChallenges();
		}
		catch (Exception e)
		{
			ShowLoadError(e);
		}
	}

	private Array ReadLevels(JSONNode node)
	{
		Array levels = new Array();
		for (int i = 0; i < node.Count; i++)
		{
			levels.Add(new Level(node[i]["requiredXP"].AsInt, node[i]["levelNo"].AsInt, node[i]["regenLimit"].AsInt));
		}
		return levels;
	}

	/// <summary>
	/// The level table {"level":[...]}; its levels take the place of the metadata's of the same
	/// number.
	/// </summary>
	public virtual void parseLevelJson(string levelsJson)
	{
		try
		{
			foreach (Level level in ReadLevels(JSON.Parse(levelsJson)["level"]))
			{
				MetaDataController.GetMetaDataController().AddNewLevel(level);
			}
		}
		catch (Exception e)
		{
			ShowLoadError(e);
		}
	}

	/// <summary>
	/// inapp.txt, as Utility.PrepareTransactionJson writes it: the pending purchases by product
	/// identifier.
	/// </summary>
	public virtual void parseTransaction(string transactionJson)
	{
		try
		{
			JSONNode root = JSON.Parse(transactionJson);
			Array transactions = new Array();
			foreach (string productIdentifier in root.Keys)
			{
				transactions.Add(new Transaction(productIdentifier, root[productIdentifier]["transactionId"].Value, root[productIdentifier]["receipt"].Value));
			}
			MetaDataController.GetMetaDataController().SetTransactions(transactions);
		}
		catch (Exception e)
		{
			ShowLoadError(e);
		}
	}

	/// <summary>
	/// game.txt, the server's getGameStats answer or Utility.PrepareGameState's output. A level
	/// that the level table lacks cannot be played, so it counts as unreadable.
	/// </summary>
	public virtual void ParseGameState(string gameJson)
	{
		try
		{
			JSONNode playerState = JSON.Parse(gameJson)["player"];
			JSONNode player = playerState["player"];
			if (MetaDataController.GetMetaDataController().GetLevelMetaData(player["level"].AsInt) == null)
			{
				throw new FormatException("no level " + player["level"].Value + " in the level table");
			}
			Hashtable prizes = new Hashtable();
			foreach (string prizeId in playerState["prizes"].Keys)
			{
				prizes[prizeId] = playerState["prizes"][prizeId].AsInt;
			}
			GameState gameState = new GameState(player["deviceId"].Value, player["gameId"].Value, player["adId"].Value, prizes);
			UserStats userStats = new UserStats(player["coins"].AsInt, player["xp"].AsInt, player["level"].AsInt, player["wallCoins"].AsInt,
				player["shakePoints"].AsFloat, player["silverRate"].AsInt, player["slotCards"].AsInt);
			GameStateController.GetGameStateController().SetGameState(gameState, userStats);
		}
		catch (Exception e)
		{
			ShowLoadError(e);
		}
	}

	/// <summary>
	/// Non-zero when the server tells the game to take its state over the stored one.
	/// </summary>
	public virtual int GetResteState(string gameJson)
	{
		return JSON.Parse(gameJson)["resetState"].AsInt;
	}

	public virtual int GetGameXP(string gameJson)
	{
		return JSON.Parse(gameJson)["player"]["player"]["xp"].AsInt;
	}
}
