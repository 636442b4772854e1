/*
 * Holds one day's challenge: its date and description, a completion flag, up to two rewards and a
 * table of the tasks it needs. Most members are plain getters and setters. The second reward has
 * no getters of its own for amount or image; GetRewardAmount and GetRewardImagePath take a reward
 * number and return the second set only for 2.
 * MetaDataController.LinkDailyChallengeTasksWithDailyChallenges later replaces the task table with
 * one whose values are DailyChallengeTask objects. It then hands the challenge dated today to the
 * daily challenge controller.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DailyChallenge 
{
    /// <summary>
    /// MetaDataController runs this through DateTime.Parse and compares the result with today's
    /// date, so it must be text that parse accepts.
    /// </summary>
    public string challengeDate;
    public string challengeDescription;
    /// <summary>
    /// Completion is kept as an int flag, and a new challenge starts at 0.
    /// </summary>
    public int isChallengeCompleted;
    public int rewardType;
    public int rewardAmount;
    public string rewardImagePath;
    public int rewardItem;
    /// <summary>
    /// The keys name the tasks. After linking, each value is the matching DailyChallengeTask, or
    /// null when the task table had no entry for that key.
    /// </summary>
    public Hashtable taskRecord;
    /// <summary>
    /// A new instance starts at -1. The value is stored as given and is not checked against which
    /// reward fields are filled.
    /// </summary>
    public int noOfRewards;
    public int rewardType2;
    public int rewardAmount2;
    public string rewardImagePath2;
    public int rewardItem2;
    
    /* DailyChallenge constructor. */
    public DailyChallenge () 
    {
        this.challengeDate = string.Empty;
        this.challengeDescription = string.Empty;
        this.isChallengeCompleted = 0;
        this.rewardType = -1;
        this.rewardAmount = -1;
        this.taskRecord = new Hashtable();
        this.noOfRewards = -1;
        this.rewardType2 = -1;
        this.rewardAmount2 = -1;
        this.rewardImagePath2 = string.Empty;
        this.rewardItem2 = -1;
    }

    /// <summary>
    /// Every argument is stored as passed, taskRecord included by reference, so later changes to
    /// that Hashtable show through this challenge.
    /// </summary>
    public DailyChallenge (string challengeDate, string challengeDescription, int isChallengeCompleted, int rewardType, int rewardItem, int rewardAmount,
                           string rewardImagePath, Hashtable taskRecord, int rewardType2, int rewardItem2, int rewardAmount2, string rewardImagePath2, int noOfRewards) 
    {
        this.challengeDate = challengeDate;
        this.challengeDescription = challengeDescription;
        this.isChallengeCompleted = isChallengeCompleted;
        this.rewardType = rewardType;
        this.rewardItem = rewardItem;
        this.rewardAmount = rewardAmount;
        this.rewardImagePath = rewardImagePath;
        this.taskRecord = taskRecord;
        this.rewardType2 = rewardType2;
        this.rewardItem2 = rewardItem2;
        this.rewardAmount2 = rewardAmount2;
        this.rewardImagePath2 = rewardImagePath2;
        this.noOfRewards = noOfRewards;
    }

    
    public virtual void SetRewardType2 (int rewardType) 
    {
        this.rewardType2 = rewardType;
    }

    
    public virtual int GetRewardType2 () 
    {
        return this.rewardType2;
    }

    
    public virtual void SetRewardAmount2 (int rewardAmount) 
    {
        this.rewardAmount2 = rewardAmount;
    }

    
    public virtual void SetRewardItem2 (int rewardItem) 
    {
        this.rewardItem2 = rewardItem;
    }

    
    public virtual int GetRewardItem2 () 
    {
        return this.rewardItem2;
    }

    
    public virtual void SetNoOfRewards (int noOfRewards) 
    {
        this.noOfRewards = noOfRewards;
    }

    
    public virtual int GetNoOfRewards () 
    {
        return this.noOfRewards;
    }

    
    public virtual void SetRewardImagePath2 (string rewardImagePath) 
    {
        this.rewardImagePath2 = rewardImagePath;
    }

    
    public virtual void SetChallengeDate (string challengeDate) 
    {
        this.challengeDate = challengeDate;
    }

    
    public virtual string GetChallengeDate () 
    {
        return this.challengeDate;
    }

    
    public virtual void SetChallengeDescription (string challengeDescription) 
    {
        this.challengeDescription = challengeDescription;
    }

    
    public virtual string GetChallengeDescription () 
    {
        return this.challengeDescription;
    }

    
    public virtual void SetChallengeCompleted (int isChallengeCompleted) 
    {
        this.isChallengeCompleted = isChallengeCompleted;
    }

    
    public virtual int IsChallengeCompleted () 
    {
        return this.isChallengeCompleted;
    }

    
    public virtual void SetRewardType (int rewardType) 
    {
        this.rewardType = rewardType;
    }

    
    public virtual int GetRewardType () 
    {
        return this.rewardType;
    }

    
    public virtual void SetRewardItem (int rewardItem) 
    {
        this.rewardItem = rewardItem;
    }

    
    public virtual int GetRewardItem () 
    {
        return this.rewardItem;
    }

    
    public virtual void SetRewardImagePath (string rewardImagePath) 
    {
        this.rewardImagePath = rewardImagePath;
    }

    
    /// <summary>
    /// Any number other than 2 selects the first reward, so 1, 0 and 3 all return rewardImagePath.
    /// </summary>
    public virtual string GetRewardImagePath (int rewardNumber) 
    {
        if(rewardNumber == 2)
        {
            return this.rewardImagePath2;
        } 
        else 
        {
            return this.rewardImagePath;
        }
    }

    
    public virtual void SetRewardAmount (int rewardAmount) 
    {
        this.rewardAmount = rewardAmount;
    }

    
    /// <summary>
    /// This makes the same choice as GetRewardImagePath: GetRewardAmount(2) returns rewardAmount2,
    /// and any other number returns rewardAmount.
    /// </summary>
    public virtual int GetRewardAmount (int rewardNumber) 
    {
        if(rewardNumber == 2)
        {
            return this.rewardAmount2;
        }
        else
        {
            return this.rewardAmount;
        }
    }

    
    /// <summary>
    /// Replaces the whole table reference. The linking step in MetaDataController uses this to
    /// install the table it built.
    /// </summary>
    public virtual void SetTaskRecord (Hashtable taskRecord) 
    {
        this.taskRecord = taskRecord;
    }

    
    public virtual Hashtable GetTaskRecord () 
    {
        return this.taskRecord;
    }
}
