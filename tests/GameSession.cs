using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The engine's state is global: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One launch of the game through the start program, on a data folder of its own.
sealed class GameSession : IDisposable
{
	readonly List<string> printed = new List<string>();

	public string DataFolder { get; }
	public GameHost Host { get; }

	public GameSession(string serverData = null, string dataFolder = null, string serverUrl = null, string device = "iphone", bool online = true)
	{
		// A launch in the same process starts from the statics a new process would have.
		UpdateLoading.workDone = 0;
		Constants.LoadLevel = true;
		JsonParser.haveCatchDone = false;
		HUDScript.isAnyWindowOpen = false;
		HUDScript.timer = 30;
		Dialog.shareFb = false;
		GameStateController.isGameRunning = true;
		GameStateController.isTapAreaVisible = false;
		GameStateController.prizeRedeemCoinReward = -1;
		GameStateController.facebookPendingPost = new UnityScript.Lang.Array();
		PrizeGenerationController.prizeRedeemFbPost = null;
		StoreKitHandler.canMakePayments = true;
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		DataFolder = dataFolder ?? NewFolder();
		Host = new GameHost(new GameHost.Options
		{
			dataFolder = DataFolder,
			serverDataFolder = serverData ?? GameServer.DefaultDataFolder,
			serverUrl = serverUrl,
			device = device
		}, printed.Add);
		Host.Launch();
	}

	// Everything printed since the launch.
	public string Output { get { return string.Join("\n", printed); } }

	public string Run(params string[] commands)
	{
		return string.Join("\n", commands.Select(Host.Execute));
	}

	// Waits out the loading scene.
	public GameSession Play()
	{
		Run("wait 35");
		Assert.Equal(LoadingScene.GAME_SCENE, Engine.loadedLevel);
		return this;
	}

	public string Stored(string file)
	{
		return File.ReadAllText(Path.Combine(DataFolder, file));
	}

	public static UserStats Stats
	{
		get { return GameStateController.GetGameStateController().GetUserStats(); }
	}

	public static T Find<T>(string name) where T : Component
	{
		return Engine.Objects().First(o => o.name == name).GetComponent<T>();
	}

	public static T Script<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static void Post(string name, object data = null)
	{
		NotificationCenter.DefaultCenter().PostNotification(null, name, data);
	}

	public static string NewFolder()
	{
		return Directory.CreateTempSubdirectory("coin-pusher-").FullName;
	}

	// A copy of the server stand-in's data with one file changed, or one more file of such a copy.
	public static string ServerData(string file, Action<JsonNode> edit, string folder = null)
	{
		if (folder == null)
		{
			folder = NewFolder();
			foreach (string path in Directory.GetFiles(GameServer.DefaultDataFolder))
				File.Copy(path, Path.Combine(folder, Path.GetFileName(path)));
		}
		JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, file)));
		edit(data);
		File.WriteAllText(Path.Combine(folder, file), data.ToJsonString());
		return folder;
	}

	// The server's first state for a new player with these figures changed.
	public static string Player(Action<JsonNode> edit)
	{
		return ServerData("state.json", state => edit(state["player"]["player"]));
	}

	public void Dispose()
	{
		Host.Dispose();
	}
}
