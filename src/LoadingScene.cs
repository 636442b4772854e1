using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The loading scene's start, beside NetworkHandler: asks the server for the config, then the
/// game state, and loads the game scene once the loading work is done and Constants.LoadLevel
/// allows. Without the network the stored files are used, if there are any.
/// </summary>
[Serializable]
public class LoadingScene : MonoBehaviour
{
	public static string GAME_SCENE = "GameScene";
	private NetworkHandler networkHandler;

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadGameScene");
		networkHandler = (NetworkHandler)gameObject.GetComponent("NetworkHandler");
		PlayerPrefs.SetInt("isLoadingActive", 1);
		// No pending purchases is an empty inapp.txt, which GameDataLoading reads.
		string path = Utility.GetDocumentPath("inapp.txt");
		if (!File.Exists(path))
		{
			File.WriteAllText(path, string.Empty);
		}
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			LoadGameNetworkNotResponding();
		}
		else
		{
			networkHandler.GetGameConfigRequest();
		}
	}

	public virtual void Update()
	{
		LoadGameScene();
	}

	/// <summary>
	/// The stored metadata is current: the game state is asked for next.
	/// </summary>
	public virtual void SetMetaData()
	{
		networkHandler.GetGameStateRequest();
	}

	/// <summary>
	/// Loads the game scene once UpdateLoading's work is all done, unless the update popup holds
	/// it back.
	/// </summary>
	public virtual void LoadGameScene()
	{
		if (Constants.LoadLevel && UpdateLoading.workDone >= 100)
		{
			LoadGameNetworkNotResponding();
		}
	}

	/// <summary>
	/// Plays from the stored files, or tells the player the game could not load when they are
	/// missing.
	/// </summary>
	public virtual void LoadGameNetworkNotResponding()
	{
		string[] files = { "config.txt", "metadata.txt", "game.txt" };
		foreach (string file in files)
		{
			string path = Utility.GetDocumentPath(file);
			if (!File.Exists(path) || new FileInfo(path).Length == 0)
			{
				enabled = false;
				UpdateLoading updateLoading = (UpdateLoading)GameObject.Find("Anchor").GetComponent("UpdateLoading");
				updateLoading.enabled = false;
				updateLoading.label.text = StringConstants.OOPS_UNABLE_TO_LOAD_GAME;
				return;
			}
		}
		PlayerPrefs.SetInt("isLoadingActive", 0);
		Application.LoadLevel(GAME_SCENE);
	}
}
