/*
 * Keeps one shared instance that owns the game's Metadata and answers lookups into it. These cover
 * in-app items by index, display order or product id; table, prize and special coin items by key;
 * levels by number; and the game configuration. GetMetaDataController must run first, because it
 * creates the GameObject, the Metadata and the static transaction table. Loading code passes
 * arrays in through the Set methods, which hand them to Metadata.
 * LinkDailyChallengeTasksWithDailyChallenges must run after both daily challenge setters, since it
 * resolves each challenge's task keys against the task table and picks out today's challenge.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MetaDataController : MonoBehaviour 
{
    /// <summary>
    /// Set once by GetMetaDataController and returned on every later call.
    /// </summary>
    [System.NonSerialized]
    private static MetaDataController metaDataController = null;
    private Metadata metaDataInstance = null;

    /// <summary>
    /// Maps a product identifier to its Transaction. It stays null until GetMetaDataController
    /// first runs.
    /// </summary>
    [System.NonSerialized]
    public static Hashtable transactionHash =null;

    
    /// <summary>
    /// The first call creates a new GameObject carrying this component. Later calls reuse that
    /// instance and do not reset the metadata or the transactions.
    /// </summary>
    public static MetaDataController GetMetaDataController () 
    {
        if(metaDataController == null)
        {
            if(Constants.DEBUG){Debug.Log("Creating first instance of MetaDataController");}
            var gameObject = new GameObject("Meta Data Controller");
            metaDataController = (MetaDataController)gameObject.AddComponent(typeof(MetaDataController));
            metaDataController.metaDataInstance = new Metadata();
            transactionHash = new Hashtable();
        }

        return metaDataController;
    }

    
    /// <summary>
    /// A later entry with the same product identifier replaces an earlier one. Entries already in
    /// the table stay unless they are replaced.
    /// </summary>
    public virtual void SetTransactions (UnityScript.Lang.Array transArray) 
    {
        foreach (Transaction transItem in transArray){
            transactionHash[transItem.GetProductIdentifier()] = transItem;
        }
    }

    
    /// <summary>
    /// A linear scan returns the first item whose display order matches, or null when none does.
    /// The InAppItem made before the loop only serves as a placeholder.
    /// </summary>
    public virtual InAppItem GetInAppItemForDisplayOrder (int displayOrder) 
    {
        UnityScript.Lang.Array inApps = metaDataInstance.GetInApp();
        int length = inApps.length;
        InAppItem inAppItem = new InAppItem();
        for(int i=0; i<length; i++)
        {
            inAppItem = ((InAppItem)(inApps[i]));
            if(inAppItem.GetDisplayOrder() == displayOrder)
            {
                return inAppItem;
            }
        }
        return null;
    }

    
    /// <summary>
    /// With three in-app items, indexes 0 to 2 return reward amounts and index 3 or higher returns
    /// 0.
    /// </summary>
    public virtual int GetCoins (int index) 
    {
        UnityScript.Lang.Array inApps = metaDataInstance.GetInApp();
        int length = inApps.length;
        if(index < length)
        {
            InAppItem inAppItem = ((InAppItem)(inApps[index]));
            return inAppItem.GetRewardAmount();
        }
        else
        {
            return 0;
        }
    }

    
    /// <summary>
    /// The product id table is rebuilt on each call. When two items share an id, the later one
    /// wins.
    /// </summary>
    public virtual int GetCoins (string productIdentifier) 
    {
        Hashtable metaDataHash = new Hashtable();
        UnityScript.Lang.Array inApps = metaDataInstance.GetInApp();
        foreach (InAppItem inAppItem in inApps){
            metaDataHash[inAppItem.GetProductIdentifier()] = inAppItem;
        }
        
        // An unknown identifier yields null here, which gives no coins.
        InAppItem inAppItem2 = ((InAppItem)(metaDataHash[productIdentifier]));
        return inAppItem2 == null ? 0 : inAppItem2.GetRewardAmount();
    }

    
    /// <summary>
    /// Returns an empty string when the index is past the end, just as GetCoins(int) returns 0.
    /// </summary>
    public virtual string GetProductId (int index) 
    {
        UnityScript.Lang.Array inApps = metaDataInstance.GetInApp();
        int length = inApps.length;
        string productID = string.Empty;
        if(index < length)
        {
            InAppItem inAppItem = ((InAppItem)(inApps[index]));
            productID = inAppItem.GetProductIdentifier();
        }
        return productID;
    }

    
    /// <summary>
    /// The first item with a matching display order wins, and the result is an empty string when
    /// none matches.
    /// </summary>
    public virtual string GetProductIdForDisplayOrder (int displayOrder) 
    {
        UnityScript.Lang.Array inApps = metaDataInstance.GetInApp();
        int length = inApps.length;
        
        InAppItem inAppItem = new InAppItem();
        for(int i=0; i<length; i++)
        {
            inAppItem = ((InAppItem)(inApps[i]));
            if(inAppItem.GetDisplayOrder() == displayOrder)
            {
                return inAppItem.GetProductIdentifier();
            }
        }
        return string.Empty;
    }

    
    /// <summary>
    /// Returns null when the key is absent, so callers must check for null before use.
    /// </summary>
    public virtual TableItem GetTableItem (string key) 
    {
        Hashtable GameMetaDataHash = metaDataInstance.GetTableItems();
        TableItem tableItem = null;
        if(GameMetaDataHash.Contains(key))
        {
            tableItem = (TableItem)(GameMetaDataHash[key]);
        }
        return tableItem;
    }

    
    /// <summary>
    /// Like GetTableItem, this returns null for a missing key. The debug lines only log and do not
    /// change the result.
    /// </summary>
    public virtual PrizeItem GetPrizeItem (string key) 
    {
        Hashtable GameMetaDataHash = metaDataInstance.GetPrizeItems();
        PrizeItem prizeItem = null;
        if(GameMetaDataHash.Contains(key))
        {
            if(Constants.DEBUG){Debug.Log("prize Item  exist in metadata "+key);}
            prizeItem = (PrizeItem)(GameMetaDataHash[key]);
        }
        else
        {
            if(Constants.DEBUG){Debug.Log("prize Item doesnt exist in metadata "+key);}
        }
        return prizeItem;
    }

    
    public virtual SpecialCoinItem GetSpecialCoinItem (string key) 
    {
        Hashtable GameMetaDataHash = metaDataInstance.GetSpecialCoinItems();
        SpecialCoinItem specialCoinItem = null;
        if(GameMetaDataHash.Contains(key))
        {
            if(Constants.DEBUG){Debug.Log("Special Coin Item  exist in metadata");}
            specialCoinItem = (SpecialCoinItem)(GameMetaDataHash[key]);
        }
        else
        {
            if(Constants.DEBUG){Debug.Log("Special Coin Item doesnt exist in metadata");}
        }
        return specialCoinItem;
    }

    
    /// <summary>
    /// The level number is boxed as an int key, and a missing level gives null.
    /// </summary>
    public virtual Level GetLevelMetaData (int level) 
    {
        Hashtable GameMetaDataHash = metaDataInstance.GetLevels();
        if(Constants.DEBUG){Debug.Log("hashtable of levels count: "+GameMetaDataHash.Count);}
        return (Level)(GameMetaDataHash[level]);
    }

    
    public virtual GameConfiguration GetConfig () 
    {
        return metaDataInstance.GetGameConfig();
    }

    
    public virtual void SetConfig (GameConfiguration config) 
    {
        metaDataInstance.SetGameConfig(config);
    }
    public virtual void SetInApp (UnityScript.Lang.Array inApp) 
    {
        metaDataInstance.SetInApp(inApp);
    }

    public virtual void SetGameLevels (UnityScript.Lang.Array levels) 
    {
        metaDataInstance.SetLevels(levels);
    }

    
    public virtual void SetPrizeItems (UnityScript.Lang.Array prizeItems) 
    {
        metaDataInstance.SetPrizeItems(prizeItems);
    }

    
    public virtual void SetTableItems (UnityScript.Lang.Array tableItems) 
    {
        metaDataInstance.SetTableItems(tableItems);
    }

    
    public virtual void SetSpecialCoinItems (UnityScript.Lang.Array specialCoinItems) 
    {
        metaDataInstance.SetSpecialCoinItems(specialCoinItems);
    }

    
    public virtual void SetDailyChallenges (UnityScript.Lang.Array dailyChallenges) 
    {
        metaDataInstance.SetDailyChallenges(dailyChallenges);
    }

    
    public virtual void SetDailyChallengeTasks (UnityScript.Lang.Array dailyChallengeTasks) 
    {
        metaDataInstance.SetDailyChallengeTasks(dailyChallengeTasks);
    }

    
    public virtual void AddNewLevel (Level level) 
    {
        metaDataInstance.AddNewLevel(level);
    }

    
    public virtual void GetTableItemByName () 
    {
        
    }

    
    public virtual void PrintLevels () 
    {
        Hashtable levels = metaDataInstance.GetLevels();
        foreach(DictionaryEntry key in levels)
        {
            Level value = (Level)(key.Value);
        }
    }

    
    public virtual Metadata GetMetaDataInstance () 
    {
        return metaDataInstance;
    }

    
    public virtual void AddDailyChallenge (DailyChallenge dailyChallenge) 
    {
        metaDataInstance.AddDailyChallenge(dailyChallenge);
    }

    
    public virtual void LinkDailyChallengeTasksWithDailyChallenges () 
    {
        Hashtable dailyChallengeTaskHash = metaDataInstance.GetDailyChallengeTasks();
        Hashtable dailyChallengeHash = metaDataInstance.GetDailyChallenges();
        DailyChallenge dailyChallenge = null;
        DailyChallengeTask dailyChallengeTask = null;
        Hashtable taskRecord = null;
        Hashtable dailyChallengeTaskRecordHash = null;

        foreach(DictionaryEntry dailyChallengeObject in dailyChallengeHash)
        {
            // A fresh table is built and swapped in after the loop, because writing into the
            // Hashtable being enumerated would make its enumerator throw.
            taskRecord = new Hashtable();
            dailyChallenge = (DailyChallenge)(dailyChallengeObject.Value);
            dailyChallengeTaskRecordHash = dailyChallenge.GetTaskRecord();
            foreach(DictionaryEntry key in dailyChallengeTaskRecordHash)
            {
                Debug.Log("linking task:"+key.Key+" with challenge: "+dailyChallenge.GetChallengeDate());
                // A task key not found in the task table gives null, and that null is stored as
                // the value.
                dailyChallengeTask = (DailyChallengeTask)(dailyChallengeTaskHash[key.Key]);
                
                taskRecord[key.Key] = dailyChallengeTask;
            }

            dailyChallenge.SetTaskRecord(taskRecord);

            // Both sides are cut to the date, so the time of day does not matter. DateTime.Parse
            // reads the string with the current culture and throws on text it cannot parse.
            DateTime todaysDate = DateTime.Now.Date;
            DateTime challengeDate = DateTime.Parse(dailyChallenge.GetChallengeDate()).Date;
            int result = DateTime.Compare(challengeDate,todaysDate);
            // Compare returns 0 only for the same day. Each challenge dated today is passed to
            // SetDailyChallenge in turn.
            if(result == 0)
            {
                Debug.Log("Setting today's dailychallenge in dailyChallenge controller : "+dailyChallenge.GetChallengeDate());
                DailyChallengeController.GetDailyChallengeController().SetDailyChallenge(dailyChallenge);
            }
        }
    }

    
    /// <summary>
    /// This checks the challenge table's keys directly, so the string must match a stored key
    /// exactly; no date parsing happens here.
    /// </summary>
    public virtual bool isDailyChallengeAvailableForDate (string date) 
    {
        Debug.Log("DATE FOR DAILY CHALLENGE KEY....  "+date);
        return metaDataInstance.GetDailyChallenges().Contains(date);
    }
}
