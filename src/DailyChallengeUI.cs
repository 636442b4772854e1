/*
 * Drives the daily challenge window, the reward window and the task-completion popups using UI
 * widgets assigned in the inspector. It reacts to notifications: ShowDailyChallengeWindow fills
 * the task, reward and progress views from the controller's challenge, and
 * HideDailyChallengeWindow starts the reward flow when the challenge is complete.
 * ShowChallengeReward parses the colon-separated reward string into images and labels and keeps
 * that string and a post type. CloseDailyReward later uses those two to build an optional Facebook
 * wall post. The challenge is fetched from the controller on first use and cached in a field.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class DailyChallengeUI : MonoBehaviour
{
	 
	  
	public  GameObject[] popups = new GameObject[3];
	public  GameObject[] taskImages = new GameObject[20];
	public  UILabel[] taskNames = new UILabel[3];
	public  UILabel[] taskDescriptions = new UILabel[3];
	public  UILabel[] taskAmounts = new UILabel[3];
	public  UISprite[] tickMarks = new UISprite[3];
	/// <summary>
	/// Holds up to five image slots for the first reward (0–4) and four for the second (5–8); a
	/// slot index is 5 × reward index + image key.
	/// </summary>
	public  UISprite[] rewardImages = new UISprite[9];
	public  UILabel[] rewardAmount = new UILabel[2];
	public  UILabel timeLeft;
	public  UILabel progressLabel;
	/// <summary>
	/// Set by SetTaskUI and read by SetProgressBarUI, so the task view must be filled before the
	/// progress bar.
	/// </summary>
	private int tasksDone=0;
	public  UISlider progressBar;
	public  UILabel[] rewardMsg = new UILabel[2];
	public  UILabel ampersandLbl;
	public  GameObject coinImage;
	public  GameObject xpImage;
	public  UISprite prizeBg;
	public  UISprite[] prizeRewardImages=new UISprite[10];
	public  UICheckbox chkBox;
	public  UILabel btnText;
	public  UIPanel dailyChallengeWindow;
	public  UIPanel dailyRewardWindow;
	DailyChallenge dailyChallenge = null;
	/// <summary>
	/// Holds the shown reward type, or "first:second" for two rewards; CloseDailyReward compares it
	/// with the type constants to pick the post text.
	/// </summary>
	string FBPostType;
	/// <summary>
	/// The unsplit reward summary from the last ShowChallengeReward, split again by
	/// CloseDailyReward.
	/// </summary>
	string rewardString=null;
	 
	public DailyChallengeUI()
	{
	}
	
	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this,"ShowDailyChallengeWindow");
		NotificationCenter.DefaultCenter().AddObserver(this,"HideDailyChallengeWindow");
		NotificationCenter.DefaultCenter().AddObserver(this,"PopUpTask");
		NotificationCenter.DefaultCenter().AddObserver(this,"HidePopupTasks");
		NotificationCenter.DefaultCenter().AddObserver(this,"ShowChallengeReward");
	}
	
	public virtual void Update()
	{
		 
		// Shows the time left until the next local midnight, taken from Utility.GetTime. For
		// example, 22:15:30 shows "1:44:30"; the fields are not zero-padded, so 5 seconds appears
		// as "5".
		if(dailyChallengeWindow.active)
		{
	                 
	                DateTime currentTime = Utility.GetTime();
	                DateTime endTime = new DateTime(currentTime.Year,currentTime.Month,currentTime.Day).AddDays(1);
	                
	                TimeSpan timeLeftSpan = endTime.Subtract(currentTime);
	                timeLeft.text = timeLeftSpan.Hours+":"+timeLeftSpan.Minutes+":"+timeLeftSpan.Seconds;
	                
        }        
	}
	
	public virtual void ShowDailyChallengeWindow()
	{
		// SetTaskUI runs first because it counts the completed tasks that SetProgressBarUI
		// displays.
		SetTaskUI();
		SetRewardUI();
		SetProgressBarUI();
		dailyChallengeWindow.active = true;
	}
	
	void SetRewardUI()
	{
		if(null == dailyChallenge)
			dailyChallenge = DailyChallengeController.GetDailyChallengeController().GetDailyChallenge();
		for(int index = 0; index < rewardImages.Length; index++)
		{
			rewardImages[ index].active = false;
		}	
		
		for(int index = 0; index < rewardAmount.Length; index++)
		{
			rewardAmount[ index].active = false;
		}
		// The image key is stored as a numeric string and truncated to an int; for example, a
		// second reward with key 2 turns on slot 5 × 1 + 2 = 7.
		for(int index=0;index<dailyChallenge.GetNoOfRewards();index++)
		{
			int rewardImagekey = (int)(double.Parse(dailyChallenge.GetRewardImagePath(index + 1)));
			// Keys outside 0–4, and key 4 for the second reward (slot 9), turn on no image.
			if(rewardImagekey >= 0 && rewardImagekey <= 4 && (5 * index + rewardImagekey) < 9)
				rewardImages[ 5 * index + rewardImagekey].active = true;	
			// Image key 4 is shown without an amount label.
			if(4 != rewardImagekey)
			{
				rewardAmount[ index].text = dailyChallenge.GetRewardAmount(index + 1)+string.Empty;
				rewardAmount[ index].active = true;
			}
			else
				rewardAmount[ index].active = false;

		}
		
		
	}
	
	void SetTaskUI()
	{
		if(null == dailyChallenge)
			dailyChallenge = DailyChallengeController.GetDailyChallengeController().GetDailyChallenge();
		// Status 1 (completed but unclaimed) labels the button "claim"; closing the window in that
		// state starts the reward flow.
		if(dailyChallenge.IsChallengeCompleted() == 1)
			btnText.text = "claim";
		else
			btnText.text = "ok";
		
		 
		// All twenty task images are hidden first, so only images for the current tasks stay
		// visible.
		for(int index = 0; index < taskImages.Length; index++)
		{
			taskImages[ index].active = false;
		}
		tasksDone =  0;
		int taskIndex = 0;
		// Rows follow the Hashtable's enumeration order and index the three-entry label and tick
		// arrays, so row 0 is whichever task is enumerated first.
		foreach(DictionaryEntry taskTuple in dailyChallenge.GetTaskRecord())
		{
			DailyChallengeTask challengeTask = (DailyChallengeTask)taskTuple.Value;
			taskNames[ taskIndex].text = challengeTask.GetTaskName();
			taskDescriptions[ taskIndex].text = challengeTask.GetTaskDescription();
			if(1 < challengeTask.GetItemQuantity())
				taskAmounts[ taskIndex].text = "x"+challengeTask.GetItemQuantity();
			else
				taskAmounts[ taskIndex].text = string.Empty;
			
			
			if(1 == challengeTask.IsTaskCompleted())
			{
				tickMarks[ taskIndex].active = true;
				this.tasksDone++;
			}
			else
				tickMarks[ taskIndex].active = false;
			
			// The image key selects one of the twenty task images, and keys outside that range
			// show no image.
			int taskImagekey = (int)(double.Parse(challengeTask.GetTaskImagePath()));
			
			if(taskImagekey >= 0 && taskImagekey < taskImages.Length)
			{
				taskImages[ taskImagekey].active = true;
				Vector3 imagePosition = taskImages[ taskImagekey].transform.localPosition;
				// Each image is placed at x 190, with y set to 100, -14 or -130 for rows 0, 1 and
				// 2.
				imagePosition.x = 190;
				taskImages[ taskImagekey].transform.localPosition = imagePosition;
				if(0 == taskIndex)
				{
					imagePosition = taskImages[ taskImagekey].transform.localPosition;
					imagePosition.y = 100;
					taskImages[ taskImagekey].transform.localPosition = imagePosition;
				}
				else if(1 == taskIndex)
				{
					imagePosition = taskImages[ taskImagekey].transform.localPosition;
					imagePosition.y = -14;
					taskImages[ taskImagekey].transform.localPosition = imagePosition;
				}
				else if(2 == taskIndex)
				{
					imagePosition = taskImages[ taskImagekey].transform.localPosition;
					imagePosition.y = -130;
					taskImages[ taskImagekey].transform.localPosition = imagePosition;
				}
			}
			taskIndex++;
		}
	}
	
	/// <summary>
	/// Assumes three tasks: each completed task adds a third, and any count other than 1–3 shows 0
	/// %.
	/// </summary>
	void SetProgressBarUI()
	{
		 
		if(1 == tasksDone)
		{
			progressBar.sliderValue = 0.33f;
			progressLabel.text = "33 % Done";
		}
		else if(2 == tasksDone)
		{
			progressBar.sliderValue = 0.66f;
			progressLabel.text = "66 % Done";
		}
		else if(3 == tasksDone)
		{
			progressBar.sliderValue = 1f;
			progressLabel.text = "100 % Done";
		}
		else
		{
			progressBar.sliderValue = 0f;
			progressLabel.text = "0 % Done";
		}
	}
	
	void HideDailyChallengeWindow()
	{
		if(null == dailyChallenge)
			dailyChallenge = DailyChallengeController.GetDailyChallengeController().GetDailyChallenge();
		NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
		// Only status 1 requests the reward, so closing the window after the reward has been
		// claimed (status 2) grants nothing.
		if(dailyChallenge.IsChallengeCompleted() == 1)
		{
			NotificationCenter.DefaultCenter().PostNotification(this,"RewardUserAgainstCurrentDailyChallenge");
			NotificationCenter.DefaultCenter().PostNotification(this,"UpdateParticles");
		}		
		
	}
	
	/// <summary>
	/// Marks the challenge claimed, pauses the game, then lays out the reward window from the
	/// summary string. With "2:a:i:50:b:j:100", field 0 is the reward count, fields 1 and 4 are the
	/// types, and fields 3 and 6 are the amounts; for a prize, field 2 holds "prizeType,prizeName".
	/// </summary>
	public virtual void ShowChallengeReward( Notification notification)
	{
		
		HUDScript.isAnyWindowOpen = true;        
		GameStateController.isGameRunning =false;
		
		dailyChallenge.SetChallengeCompleted(2);		
		NotificationCenter.DefaultCenter().PostNotification(this,"DailyChallengeClaimedEvent");		
		FBPostType =string.Empty;
		this.rewardString = notification.data as string;
		string[] rewardInfo = this.rewardString.Split(':');
		
		int rewardType=( int )( double.Parse(rewardInfo[ 1]));
		
		if(rewardType != Constants.CHALLENGE_REWARD_TYPE_PRIZE)
		{
			
			// A single reward is centred; with two, the first sits on the left and the second on
			// the right, with an ampersand between them.
			if(double.Parse(rewardInfo[ 0]) == 1)
			{
				FBPostType = rewardType+string.Empty;
				if(rewardType ==  Constants.CHALLENGE_REWARD_TYPE_XP)
				{
					xpImage.transform.localPosition = new Vector3(0, -60, -1);
					xpImage.active = true;
				}
				else
				{
					coinImage.transform.localPosition = new Vector3(0, -60, -1);
					coinImage.active = true;				
				}
				rewardMsg[ 0].active = true;
				rewardMsg[ 0].transform.localPosition =new Vector3(50,-55.83f,0) ;
				rewardMsg[ 0].text = rewardInfo[3];
			}
			else
			{
				int index;
				double loopCnt=double.Parse(rewardInfo[0]);
				for(  index=0;index<loopCnt; index++)
				{
					// This runs before rewardType is reread, so on the second pass FBPostType
					// becomes the first type and then ":second type", giving "first:second".
					FBPostType = rewardType+string.Empty;
					rewardType = (int)(double.Parse(rewardInfo[3 * index + 1]));
					if(index >=1)
					{
						ampersandLbl.active = true;
						FBPostType+=":"+rewardType;
					}
					if(rewardType ==  Constants.CHALLENGE_REWARD_TYPE_XP)
					{
						xpImage.active = true;
						if(0 == index)
							xpImage.transform.localPosition = new Vector3(-142.7f, -60, -1);
						else
							xpImage.transform.localPosition = new Vector3(133, -60, -1);
					}
					else
					{
						coinImage.active = true;
						if(0 == index)
							coinImage.transform.localPosition = new Vector3(-142.7f,-60, -1);
						else
							coinImage.transform.localPosition = new Vector3(133, -60, -1);
					}
					rewardMsg[ index].active = true;
					rewardMsg[ index].text = rewardInfo[3 * index + 3];
				}
			}
		}
		else
		{
			FBPostType = rewardType+string.Empty;
			string[] prizeRewardInfo = rewardInfo[2].Split(',');
			rewardMsg[ 0].active = true;
			rewardMsg[ 0].text = prizeRewardInfo[1];
			prizeBg.active = true;
			// The prize type is mapped to its image slot by subtracting PRIZE_TYPE_1.
			prizeRewardImages[ (int)(double.Parse(prizeRewardInfo[0])) - Constants.PRIZE_TYPE_1].active = true;
		}
		
		dailyRewardWindow.active = true;        
	}
	
	public virtual void CloseDailyReward()
	{        
		NotificationCenter.DefaultCenter().PostNotification(this,"ClosePopups");
        // Coins from RewardUser are delivered here by notification once the reward window closes.
        if(GameStateController.prizeRedeemCoinReward > 0)
            NotificationCenter.DefaultCenter().PostNotification(this, "PrizeRedeemCoinReward");
		// The checkbox opts in to a wall post whose text comes from the amounts in fields 3 and 6,
		// or from the prize name in field 2.
		if(this.chkBox.isChecked)
		{
			string msg  = null;
			string imageUrl=null;
			string[] rewardArray = rewardString.Split(':');
			
			if(FBPostType.Equals(Constants.CHALLENGE_REWARD_TYPE_PRIZE +string.Empty)){
				msg = StringConstants.DAILY_CHALLENGE_MSG+rewardArray[2].Split(',')[1]+StringConstants.DAILY_CHALLENGE_CTA;
                imageUrl = Constants.FACEBOOK_PRIZE_DAILY_REWARD_URL;
			}
			else if(FBPostType.Equals( Constants.CHALLENGE_REWARD_TYPE_COIN+string.Empty))
			{
				msg = StringConstants.DAILY_CHALLENGE_MSG+rewardArray[3]+StringConstants.COINS+StringConstants.DAILY_CHALLENGE_CTA;
				imageUrl = Constants.FACEBOOK_COIN_DAILY_REWAD_URL;
			}
			else if(FBPostType.Equals( Constants.CHALLENGE_REWARD_TYPE_XP +string.Empty))
			{
				msg = StringConstants.DAILY_CHALLENGE_MSG+rewardArray[3]+StringConstants.XP+StringConstants.DAILY_CHALLENGE_CTA;
				imageUrl = Constants.FACEBOOK_XP_DAILY_REWAD_URL;
			}
			else if(FBPostType.Equals( Constants.CHALLENGE_REWARD_TYPE_COIN+":"+Constants.CHALLENGE_REWARD_TYPE_XP))
			{
				msg = StringConstants.DAILY_CHALLENGE_MSG+rewardArray[3]+StringConstants.COINS+" and "+rewardArray[6]+StringConstants.XP+StringConstants.DAILY_CHALLENGE_CTA;
				imageUrl = Constants.FACEBOOK_COIN_XP_DAILY_REWAD_URL;
			}
			else if(FBPostType.Equals( Constants.CHALLENGE_REWARD_TYPE_XP+":"+Constants.CHALLENGE_REWARD_TYPE_COIN))
			{
				msg = StringConstants.DAILY_CHALLENGE_MSG+rewardArray[6]+StringConstants.COINS+" and "+rewardArray[3]+StringConstants.XP+StringConstants.DAILY_CHALLENGE_CTA;
				imageUrl = Constants.FACEBOOK_COIN_XP_DAILY_REWAD_URL;
			}
			// A post type that matches none of the cases above still posts, using the coin image.
			if(imageUrl == null)
				imageUrl = Constants.FACEBOOK_COIN_DAILY_REWAD_URL;
			FacebookWallPost wallPost = new FacebookWallPost(msg,StringConstants.DAILY_CHALLENGE_CAPTION,imageUrl);
			if(wallPost != null)
			{
				// Without a valid session, the post is queued on facebookPendingPost, a retry
				// timer is scheduled, and a login is started.
				if(FacebookHandler.IsSessionValid())
				{
					FacebookHandler.PostMessageWithExtras(wallPost.GetMsg(),wallPost.GetImgLink(),wallPost.GetCaption());
				}
				else
				{
					GameStateController.facebookPendingPost.Push(wallPost);
					NotificationCenter.DefaultCenter().PostNotification(this,"ScheduleTimerForPendingFbWallPost");
					FacebookHandler.Login();	                    
				}
			}
		}	
	}
	
	/// <summary>
	/// Grows the popup for the latest completed task over one second, then shrinks all popups five
	/// seconds later.
	/// </summary>
	private void PopUpTask()
	{		
		// With one task completed this uses popups[0], and with three it uses popups[2].
		int numTasksCompleted=DailyChallengeController.GetDailyChallengeController().TotalTaskCompletedInCurrentDailyChallenge()-1;
		iTween.ScaleTo(popups[numTasksCompleted],iTween.Hash("x",445,"y",123,"time",1));
		Invoke("HidePopupTasks",5.0f);
	}
	
	/// <summary>
	/// Shrinks every popup to almost zero scale, so they stay in the scene but cannot be seen.
	/// </summary>
	public virtual void HidePopupTasks()
	{
		for(int index = 0; index < popups.Length; index++)
		{
			iTween.ScaleTo(popups[ index],iTween.Hash("x", 0.0001f, "y", 0.0001f, "time", 1));
		}
	}
	
}
