/*
 * Holds one task of a daily challenge: what must be collected, how many, how many are gathered so
 * far, and a completion flag. Progress grows through IncrementCollectedQuantity. Nothing here
 * compares collectedQuantity with itemQuantity or sets isTaskCompleted, so the caller must decide
 * on completion and record it with SetTaskCompleted.
 */
using UnityEngine;

[System.Serializable]
public class DailyChallengeTask 
{
    public int taskId;
    public string taskName;
    public string taskDescription;
    public int taskType;
    public int taskItem;
    public int itemQuantity;
    public int collectedQuantity;
    public string taskImagePath;
    public int isTaskCompleted;
    
    /* DailyChallengeTask constructor. */
    public DailyChallengeTask () 
    {
        this.taskId = -1;
        this.taskDescription = string.Empty;
        this.taskType = -1;
        this.taskItem = -1;
        this.itemQuantity = -1;
        this.isTaskCompleted = 0;
        this.collectedQuantity = 0;
    }

    /// <summary>
    /// itemQuantity is stored as passed, without the clamp to zero that SetItemQuantity applies,
    /// and collectedQuantity is taken as given.
    /// </summary>
    public DailyChallengeTask (int taskId, string taskName, string taskDescription, int taskType, int taskItem, int itemQuantity, int collectedQuantity,
                                string taskImagePath, int isTaskCompleted) 
    {
        this.taskId = taskId;
        this.taskName = taskName;
        this.taskDescription = taskDescription;
        this.taskType = taskType;
        this.taskItem = taskItem;
        this.taskImagePath = taskImagePath;
        this.itemQuantity = itemQuantity;
        this.collectedQuantity = collectedQuantity;
        this.isTaskCompleted = isTaskCompleted;
    }

    
    public virtual void SetTaskId (int taskId) 
    {
        this.taskId = taskId;
    }

    
    public virtual int GetTaskId () 
    {
        return this.taskId;
    }

    
    public virtual void SetTaskName (string taskName) 
    {
        this.taskName = taskName;
    }

    
    public virtual string GetTaskName () 
    {
        return this.taskName;
    }

    
    public virtual void SetTaskDescription (string taskDescription) 
    {
        this.taskDescription = taskDescription;
    }

    
    public virtual string GetTaskDescription () 
    {
        return this.taskDescription;
    }

    
    public virtual void SetTaskType (int taskType) 
    {
        this.taskType = taskType;
    }

    
    public virtual int GetTaskType () 
    {
        return this.taskType;
    }

    
    public virtual void SetTaskItem (int taskItem) 
    {
        this.taskItem = taskItem;
    }

    
    public virtual int GetTaskItem () 
    {
        return this.taskItem;
    }

    
    /// <summary>
    /// Negative quantities are clamped to 0, so SetItemQuantity(-5) stores 0, while 0 and positive
    /// values are kept.
    /// </summary>
    public virtual void SetItemQuantity (int itemQuantity) 
    {
        if(itemQuantity < 0)
        {itemQuantity = 0;}
        this.itemQuantity = itemQuantity;
    }

    
    public virtual int GetItemQuantity () 
    {
        return this.itemQuantity;
    }

    
    public virtual void SetCollectedQuantity (int collectedQuantity) 
    {
        this.collectedQuantity = collectedQuantity;
    }

    
    public virtual int GetCollectedQuantity () 
    {
        return this.collectedQuantity;
    }

    
    public virtual void SetTaskImagePath (string taskImagePath) 
    {
        this.taskImagePath = taskImagePath;
    }

    
    public virtual string GetTaskImagePath () 
    {
        return this.taskImagePath;
    }

    
    public virtual void SetTaskCompleted (int isTaskCompleted) 
    {
        this.isTaskCompleted = isTaskCompleted;
    }

    
    public virtual int IsTaskCompleted () 
    {
        return this.isTaskCompleted;
    }

    
    /// <summary>
    /// Adds with no bounds. With collectedQuantity 4 and itemQuantity 5, adding 3 gives 7, not 5,
    /// and a negative quantity lowers the count.
    /// </summary>
    public virtual void IncrementCollectedQuantity (int quantity) 
    {
        this.collectedQuantity = this.collectedQuantity + quantity;
    }
}
