using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Static helpers for the device, the stored files and the update check.
/// </summary>
[Serializable]
public class Utility
{
	public static string GetDeviceId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// Constants.ANDROID on Android, Constants.IPAD on any iPad, else Constants.IPHONE.
	/// </summary>
	public static int GetDeviceType()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return Constants.ANDROID;
		}
		if (iPhoneSettings.generation.ToString().StartsWith("iPad"))
		{
			return Constants.IPAD;
		}
		return Constants.IPHONE;
	}

	/// <summary>
	/// The game type the server and the store links know this build by: the HD game on an iPad.
	/// </summary>
	public static string GetGameType()
	{
		return GetDeviceType() == Constants.IPAD ? "coindozerhd" : "coindozer";
	}

	public static DateTime GetTime()
	{
		return DateTime.Now;
	}

	public static string GetDocumentPath(string fileName)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		return Path.Combine(Application.persistentDataPath, fileName);
	}

	public static string SHA1_Sum(string text)
	{
		byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(text));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	/// <summary>
	/// Writes game.txt and keeps its SHA-1, by which NetworkHandler trusts the file.
	/// </summary>
	public static void SaveGameLocally(string gameJson)
	{
		File.WriteAllText(GetDocumentPath("game.txt"), gameJson);
		PlayerPrefs.SetString("GameSHA-1Hash", SHA1_Sum(gameJson));
		PlayerPrefs.Save();
	}

	public static void SaveConfigLocally(string configJson)
	{
		File.WriteAllText(GetDocumentPath("config.txt"), configJson);
	}

	public static void SaveMetaDataLocally(string metaDataJson)
	{
		File.WriteAllText(GetDocumentPath("metadata.txt"), metaDataJson);
	}

	public static void SaveTransactionsLocally(string transactionJson)
	{
		File.WriteAllText(GetDocumentPath("inapp.txt"), transactionJson);
	}

	/// <summary>
	/// The pending purchases by product identifier, as JsonParser.parseTransaction reads them.
	/// </summary>
	public static string PrepareTransactionJson()
	{
		json transactions = json._object();
		foreach (DictionaryEntry entry in MetaDataController.transactionHash)
		{
			Transaction transaction = (Transaction)entry.Value;
			json item = json._object();
			item._set("transactionId", json._string(transaction.GetTransactionId()));
			item._set("receipt", json._string(transaction.GetBase64EncodedTransactionReceipt()));
			transactions._set(transaction.GetProductIdentifier(), item);
		}
		return transactions.stringify();
	}

	/// <summary>
	/// The game state as JsonParser.ParseGameState reads it: the player's ids and figures under
	/// player.player, the prize counts under player.prizes.
	/// </summary>
	public static json PrepareGameState()
	{
		GameStateController gameStateController = GameStateController.GetGameStateController();
		GameState gameState = gameStateController.GetGameState();
		UserStats userStats = gameStateController.GetUserStats();
		json player = json._object();
		player._set("deviceId", json._string(gameState.GetDeviceId()));
		player._set("gameId", json._string(gameState.GetGameId()));
		player._set("adId", json._string(gameState.GetAdId()));
		player._set("coins", json._number(userStats.GetCoins()));
		player._set("xp", json._number(userStats.GetXp()));
		player._set("level", json._number(userStats.GetLevel()));
		player._set("wallCoins", json._number(userStats.GetWallCoinCount()));
		player._set("shakePoints", json._number(userStats.GetShakePoints()));
		player._set("silverRate", json._number(userStats.GetBasicToSilverRate()));
		player._set("slotCards", json._number(userStats.GetSlotCard()));
		json prizes = json._object();
		foreach (DictionaryEntry prize in gameState.GetPrizes())
		{
			prizes._set((string)prize.Key, json._number((int)prize.Value));
		}
		json playerState = json._object();
		playerState._set("player", player);
		playerState._set("prizes", prizes);
		json state = json._object();
		state._set("player", playerState);
		return state;
	}

	/// <summary>
	/// A missing value ("", "undefined" or "null") reads as empty for type 1, a string, and as "0"
	/// for any other type.
	/// </summary>
	public static string VerifyJSONValue(string value, int type)
	{
		if (string.IsNullOrEmpty(value) || value == "undefined" || value == "null")
		{
			return type == 1 ? string.Empty : "0";
		}
		return value;
	}

	/// <summary>
	/// A server build newer than Constants.BUILD_VERSION offers the update, and the loading scene
	/// waits for the player's answer.
	/// </summary>
	public static void CheckForUpdate(string buildVersion, int forceUpdate, string url)
	{
		int serverBuild = 0;
		int.TryParse(buildVersion, out serverBuild);
		if (serverBuild <= Constants.BUILD_VERSION)
		{
			return;
		}
		Constants.LoadLevel = false;
		NotificationCenter.DefaultCenter().PostNotification(null, forceUpdate == 1 ? "ShowUpdatePopupForce" : "ShowUpdatePopup", url);
	}
}
