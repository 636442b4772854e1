/*
 * Reports game activity to Apsalar. Start sends a launch event and registers six notification
 * names with NotificationCenter, each the name of one handler method below. Each handler sends one
 * named event, some with key/value attributes, and most log first when Constants.DEBUG is set.
 * LevelUpEvent builds its event name from the range of levels that the current level falls in.
 */
using System;
using UnityEngine;

[Serializable]
public class ApsalarEvents : MonoBehaviour
{
	private GameStateController gameStateController;

	public virtual void Start()
	{
		if (Constants.DEBUG)
		{
			Debug.Log("GAME START IN APSALAR EVENTS.");
		}
		Apsalar.SendEvent("Game Launch", new object[]
		{
			"Device ID", Utility.GetDeviceId()
		});

		NotificationCenter.DefaultCenter().AddObserver(this, "LevelUpEvent");
		NotificationCenter.DefaultCenter().AddObserver(this, "FreeCoinsEvent");
		NotificationCenter.DefaultCenter().AddObserver(this, "InAppEvent");
		NotificationCenter.DefaultCenter().AddObserver(this, "GamePlayEvent");
		NotificationCenter.DefaultCenter().AddObserver(this, "DailyChallengeCompleteEvent");
		NotificationCenter.DefaultCenter().AddObserver(this, "DailyChallengeClaimedEvent");
	}

	public virtual void LevelUpEvent()
	{
		if (gameStateController == null)
		{
			// Fetched on the first level-up and cached for later calls.
			gameStateController = GameStateController.GetGameStateController();
		}
		int levelNumber = gameStateController.GetCurrentLevelMetaData().GetLevelNo();

		if (Constants.DEBUG)
		{
			Debug.Log("Level Up IN APSALAR EVENTS.");
		}

		int portionRange = 1; // 1 to 50 - 5;  51 to 100 - 10; 101 to 160 - 25; 
		if(levelNumber <= 50)
			portionRange = 5;
		else if(levelNumber <= 100)
			portionRange = 10;
		else
			portionRange = 25;

		// Finds the bucket index; an exact multiple is moved down one so the top level stays in
		// its own bucket: level 50 gives 10 then 9, so "Level Up 46-50", and level 120 gives 4, so
		// "Level Up 101-125".
		int newStart = levelNumber / portionRange;
		int remainder = levelNumber % portionRange;
		if(remainder == 0)
			newStart -= 1;
		int newEnd = newStart + 1;
		
		newStart = newStart * portionRange + 1;
		newEnd = newEnd * portionRange;
		
		Apsalar.SendEvent("Level Up " + newStart + "-"+newEnd, new object[]
		{
			"Level Number", levelNumber
		});
	}

	public virtual void FreeCoinsEvent(Notification notification)
	{
		// Data must be a string with at least one '+': the part before it is sent as the event and
		// the next part as the coin count, so "video+50" sends video and 50; without a '+',
		// parts[1] throws.
		string name = (string)notification.data;
		string[] parts = name.Split('+');
		if (Constants.DEBUG)
		{
			Debug.Log("Free Coins IN APSALAR EVENTS.");
		}
		Apsalar.SendEvent("Earn Free Coins", new object[]
		{
			"Free Coin Event", parts[0], "No of Coins", parts[1]
		});
	}

	public virtual void InAppEvent(Notification notification)
	{
		// Convert.ToInt32 turns null data into 0 and throws on text that is not a number.
		int coins = Convert.ToInt32(notification.data);
		if (Constants.DEBUG)
		{
			Debug.Log("InApp IN APSALAR EVENTS.");
		}
		Apsalar.SendEvent("InApp Purcahsed", new object[]
		{
			"Number of Coins", coins
		});
	}

	public virtual void GamePlayEvent()
	{
		if (Constants.DEBUG)
		{
			Debug.Log("Game Played IN APSALAR EVENTS.");
		}
		Apsalar.SendEvent("Game Played", new object[]
		{
			"Device ID", Utility.GetDeviceId()
		});
	}

	public virtual void DailyChallengeCompleteEvent()
	{
		Apsalar.SendEvent("Daily Challenge Completed");
	}

	public virtual void DailyChallengeClaimedEvent()
	{
		Apsalar.SendEvent("Daily Challenge Reward Claimed");
	}
}
