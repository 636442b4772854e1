/*
 * Tracks progress on the current daily challenge and pays out its rewards. A single controller is
 * created on demand by GetDailyChallengeController; SetDailyChallenge supplies the challenge and
 * marks it available. Gameplay reports progress through UpdateDailyChallengeStatus, which advances
 * matching tasks and posts notifications that drive the popups and completion events. When the
 * challenge window is closed on a completed challenge, the UI posts
 * RewardUserAgainstCurrentDailyChallenge, which grants the rewards and hands a colon-separated
 * summary to the reward window. Challenge status values used here are 0 (open), 1 (completed but
 * unclaimed) and 2 (claimed).
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class DailyChallengeController : MonoBehaviour
{
	
	/// <summary>
	/// Assigned only by GetDailyChallengeController, so a controller added to a scene some other
	/// way is not returned by it.
	/// </summary>
	[System.NonSerialized]
	public  static DailyChallengeController dailyChallengeController = null;
	
	DailyChallenge dailyChallenge;
	bool isChallengeAvailable = false;
	
	public virtual void Start()
	{
		// Subscribes to the notification with the same name as the reward method below, which is
		// posted when the challenge window closes on a completed challenge.
		NotificationCenter.DefaultCenter().AddObserver(this,"RewardUserAgainstCurrentDailyChallenge");
	}
	
	/// <summary>
	/// Creates the controller lazily on first call by adding it to a new GameObject, then returns
	/// that same instance on every later call.
	/// </summary>
	public static DailyChallengeController GetDailyChallengeController()
	{
		if(dailyChallengeController == null)
		{
			if(Constants.DEBUG)
			Debug.Log("Creating first instance of Daily Challenge Controller");
			GameObject gameObject = new GameObject("Daily Challenge Controller");
			dailyChallengeController = (DailyChallengeController) gameObject.AddComponent(typeof(DailyChallengeController));
		}
		return dailyChallengeController;
	}
	
	public virtual void SetDailyChallenge(DailyChallenge dailyChallenge)
	{
		this.dailyChallenge = dailyChallenge;
		// A challenge only accepts progress once one has been set, because
		// UpdateDailyChallengeStatus returns early while this flag is false.
		SetChallengeAvailable(true);
	}
	
	public virtual DailyChallenge GetDailyChallenge()
	{
		return dailyChallenge;
	}
	
	public virtual bool IsChallengeAvailable()
	{
		return isChallengeAvailable;
	}
	
	public virtual void SetChallengeAvailable( bool isChallengeAvailable)
	{
		this.isChallengeAvailable = isChallengeAvailable;
	}
	
	/// <summary>
	/// Adds itemQuantity to every open task whose task type and item both match. For example, a
	/// task needing 10 that has 8 collected reaches 11 after an update of 3, is marked done, and
	/// triggers the task popup.
	/// </summary>
	public virtual void UpdateDailyChallengeStatus( int taskType,  int itemType,  int itemQuantity)
	{
		Debug.Log("in UpdateDailyChallengeStatus === " +taskType+" = "+itemType+" = "+itemQuantity);
		bool shouldPopUp=false;
		if(!isChallengeAvailable)
		{
			return;
		}		
		// Status 1 means all tasks are already done, so further progress is ignored; a status of 2
		// still goes through the loop below.
		if(dailyChallenge.IsChallengeCompleted() == 1)
		{
			Debug.Log("Daily Challenge Completed!!!");
			return;
		}		
		Debug.Log("Updating status of daily challenge");
		Hashtable taskTable= dailyChallenge.GetTaskRecord();
		DailyChallengeTask dailyChallengeTask=null;
		// Rebuilt with the same keys and task objects as the current record, and then stored back
		// through SetTaskRecord.
		Hashtable updatedTaskTable = new Hashtable();
		int taskCompletionCount = 0;
		foreach(DictionaryEntry taskTuple in taskTable)
		{
			Debug.Log("Checking task : "+taskTuple.Key);
			updatedTaskTable[ taskTuple.Key] = taskTuple.Value;
			dailyChallengeTask = (DailyChallengeTask)(taskTable[ taskTuple.Key]);
			if(taskType == dailyChallengeTask.GetTaskType())
			{
				Debug.Log("taskType Matched for task :"+taskTuple.Key+" type: "+taskType+"is task completed :"+dailyChallengeTask.IsTaskCompleted());
				if(dailyChallengeTask.IsTaskCompleted() == 0 && dailyChallengeTask.GetTaskItem() == itemType)
				{
					dailyChallengeTask.IncrementCollectedQuantity(itemQuantity);
					// The collected amount may go past the required amount; reaching it is enough
					// to finish the task.
					if(dailyChallengeTask.GetCollectedQuantity() >= dailyChallengeTask.GetItemQuantity())
					{
						dailyChallengeTask.SetTaskCompleted(1);
						Debug.Log("marking task: "+taskTuple.Key+" as complete. Task compltion count: "+taskCompletionCount);
						shouldPopUp=true;
					}else
					{
						Debug.Log("task: "+dailyChallengeTask.GetTaskId()+" status "+dailyChallengeTask.GetCollectedQuantity()+" / "+dailyChallengeTask.GetItemQuantity());
					}
					updatedTaskTable[ taskTuple.Key] = dailyChallengeTask;
				}
			}
			// Counts every completed task, including ones that did not match this update, so the
			// total covers the whole table.
			if(dailyChallengeTask.IsTaskCompleted() == 1)
				taskCompletionCount++;
		}
		dailyChallenge.SetTaskRecord(updatedTaskTable);
		
		// The existing popups are hidden before PopUpTask shows the one for the number of tasks
		// now completed.
		if(shouldPopUp)
		{
			shouldPopUp=false;
			NotificationCenter.DefaultCenter().PostNotification(this,"HidePopupTasks");
			NotificationCenter.DefaultCenter().PostNotification(this,"PopUpTask");
		}
		Debug.Log("taskCompletionCount: "+taskCompletionCount);
		// Also true for an empty task table, where both counts are 0.
		if(taskCompletionCount == updatedTaskTable.Count)
		{
			// Only the first time the tasks are all done moves the status to 1 and plays
			// particles; the win action and completion event are posted on every call that finds
			// all tasks done.
			if(dailyChallenge.IsChallengeCompleted() == 0)
			{
				dailyChallenge.SetChallengeCompleted(1);
				NotificationCenter.DefaultCenter().PostNotification(this,"UpdateParticles");
			}
			AppEngagePlugin.completeAction("win");
			NotificationCenter.DefaultCenter().PostNotification(this,"DailyChallengeCompleteEvent");
		}
	}
	
	/// <summary>
	/// Grants the first reward and, when allowed, a second one. It then either posts
	/// ShowDailyChallengeReward with a summary string or, for a moment-type reward, marks the
	/// challenge claimed directly. An amount of zero or less stops before anything is granted.
	/// </summary>
	public virtual void RewardUserAgainstCurrentDailyChallenge()
	{
		int rewardType = dailyChallenge.GetRewardType();
		int rewardItemType = dailyChallenge.GetRewardItem();
		int rewardAmount = dailyChallenge.GetRewardAmount(1);
		if(rewardAmount <= 0)
		{
			Debug.Log("Daily Challenge: "+dailyChallenge.GetChallengeDate()+" reward amount: "+rewardAmount+" return!" );
			return;
		}		
		string rewardFrmt=RewardUser(rewardType, rewardItemType, rewardAmount); 
		
		string rewardPopupMsg=null;
		// Format is count:type:item:amount, or count:type:item,prizeName:amount for a prize that
		// was found. The second reward appends :type:item:amount, so "2:a:i:50:b:j:100" splits
		// into seven fields.
		if(rewardType == Constants.CHALLENGE_REWARD_TYPE_PRIZE && rewardFrmt!=string.Empty)
			rewardPopupMsg = dailyChallenge.GetNoOfRewards()+":"+rewardType+":"+rewardItemType+","+rewardFrmt+":"+rewardAmount;
		else
			rewardPopupMsg = dailyChallenge.GetNoOfRewards()+":"+rewardType+":"+rewardItemType+":"+rewardAmount;
		
		// A second reward is granted only when the first one is neither a prize nor a moment and
		// the challenge lists at least two rewards.
		if(rewardType != Constants.CHALLENGE_REWARD_TYPE_PRIZE 
		   && rewardType != Constants.CHALLENGE_REWARD_TYPE_KIIP_MOMENT 
		   && dailyChallenge.GetNoOfRewards() >= 2)
		{
			rewardType = dailyChallenge.GetRewardType2();
			rewardItemType = dailyChallenge.GetRewardItem2();
			rewardAmount = dailyChallenge.GetRewardAmount(2);
			// Returning here leaves the first reward granted with no reward window shown, so the
			// challenge is marked claimed to keep it from being granted again.
			if(rewardAmount <= 0)
			{
				Debug.Log("Daily Challenge: "+ dailyChallenge.GetChallengeDate()+" reward amount: "+rewardAmount+" return!" );
				dailyChallenge.SetChallengeCompleted(2);
				return;
			}
			rewardPopupMsg += ":"+rewardType+":"+rewardItemType+":"+rewardAmount;
			RewardUser(rewardType, rewardItemType, rewardAmount); 
		}
		
		// rewardType holds the second reward's type when one was granted, so that type decides the
		// branch.
		if(rewardType != Constants.CHALLENGE_REWARD_TYPE_KIIP_MOMENT)
		{
			NotificationCenter.DefaultCenter().PostNotification(this,"ShowDailyChallengeReward", rewardPopupMsg);
		}
		else
		{
			dailyChallenge.SetChallengeCompleted(2);
			NotificationCenter.DefaultCenter().PostNotification(this,"DailyChallengeClaimedEvent");
		}
	}
	
	/// <summary>
	/// Applies one reward by type, with each check run separately. It returns the granted prize's
	/// name, or an empty string for every other case, including a prize that is not found in the
	/// metadata.
	/// </summary>
	public virtual string RewardUser( int rewardType,  int rewardItemType,  int rewardAmount)
	{
		GameStateController gameStateController =GameStateController.GetGameStateController();
      
		if(rewardType ==  Constants.CHALLENGE_REWARD_TYPE_COIN)
	{
			// Coins are not added here; the amount is stored so that CloseDailyReward can post
			// PrizeRedeemCoinReward when it is above 0.
			GameStateController.prizeRedeemCoinReward = rewardAmount;
	}

      if(rewardType ==  Constants.CHALLENGE_REWARD_TYPE_XP)
          gameStateController.IncrementXp(rewardAmount);
        // Only prize item types PRIZE_TYPE_1 to PRIZE_TYPE_10 are granted; the UI indexes
        // prizeRewardImages with item type minus PRIZE_TYPE_1, which maps this range to its ten slots.
        if(rewardType ==  Constants.CHALLENGE_REWARD_TYPE_PRIZE && rewardItemType >= Constants.PRIZE_TYPE_1 && rewardItemType <= Constants.PRIZE_TYPE_10)
        {
		        // The prize is looked up by the key "itemType,itemKey", using the key of the item
		        // of this type that the player holds the fewest of.
		        int itemkey = gameStateController.GetPrizeItemKeyWithMinimumCount(rewardItemType);
		        string itemUniqueId=rewardItemType+","+itemkey;
				      
		        PrizeItem prizeItem =MetaDataController.GetMetaDataController().GetPrizeItem(itemUniqueId);
		        if(prizeItem != null)
		        {
		          gameStateController.AddPrize(prizeItem);
		          return prizeItem.GetName();
		        }  
        }
        if(rewardType ==  Constants.CHALLENGE_REWARD_TYPE_KIIP_MOMENT)
          Kiip.saveMoment("Daily Challenge Moment");
      return string.Empty;
	}
	
	/// <summary>
	/// Counts tasks with completion flag 1 across the whole record; PopUpTask uses this count to
	/// choose a popup.
	/// </summary>
	public virtual int TotalTaskCompletedInCurrentDailyChallenge()
	{
		Hashtable taskTable= dailyChallenge.GetTaskRecord();
		DailyChallengeTask dailyChallengeTask=null;
		int taskCompletionCount = 0;
		foreach(DictionaryEntry taskTuple in taskTable)
		{
			dailyChallengeTask = (DailyChallengeTask)(taskTable[ taskTuple.Key]);
			if(dailyChallengeTask.IsTaskCompleted() == 1)
				taskCompletionCount++;
		}		
		return taskCompletionCount;
	}
	
	/// <summary>
	/// Status 2 is set once the reward has been shown or the moment was saved.
	/// </summary>
	public virtual bool IsChallengeClaimed()
	{
		return dailyChallenge.IsChallengeCompleted() == 2;
	}
}
