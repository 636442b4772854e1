/*
 * Holds the text of a daily message window, its button label and two window numbers, behind plain
 * getters and setters with no checks.
 */
using UnityEngine;

[System.Serializable]
public class DailyMessage 
{
    public string title;
    public string message;
    public string btnText;
    /// <summary>
    /// windowId and openWindow are only stored and returned here; their meaning comes from the code
    /// that reads them.
    /// </summary>
    public int windowId;
    public int openWindow;
    
    /* DailyMessage constructor. */
    public DailyMessage () 
    {
        this.title = string.Empty;
        this.message = string.Empty;
        this.btnText = string.Empty;
        this.windowId = -1;
        this.openWindow = -1;
    }

    /// <summary>
    /// Each argument is stored as passed, so a null string stays null rather than becoming empty.
    /// </summary>
    public DailyMessage (string title, string message, string btnText, int windowId, int openWindow) 
    {
        this.title = title;
        this.message = message;
        this.btnText = btnText;
        this.windowId = windowId;
        this.openWindow = openWindow;
    }

    
    public virtual void SetTitle (string title) 
    {
        this.title = title;
    }

    
    public virtual void SetMessage (string message) 
    {
        this.message = message;
    }

    
    public virtual void SetBtnText (string btnText) 
    {
        this.btnText = btnText;
    }

    
    public virtual void SetWindowId (int windowId) 
    {
        this.windowId = windowId;
    }

    
    public virtual void SetOpenWindow (int openWindow) 
    {
        this.openWindow = openWindow;
    }

    
    public virtual string GetTitle () 
    {
        return this.title;
    }

    
    public virtual string GetMessage () 
    {
        return this.message;
    }

    
    public virtual string GetBtnText () 
    {
        return this.btnText;
    }
    
    public virtual int GetWindowId ()
    {
        return this.windowId;
    }
    
    public virtual int GetOpenWindow ()
    {
        return this.openWindow;
    }
}
