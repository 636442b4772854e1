/*
 * Holds the message, caption and image link of a wall post behind getters and setters.
 */
using UnityEngine;

[System.Serializable]
public class FacebookWallPost 
{
    /// <summary>
    /// These fields are private, so only the constructors and setters change them. The default
    /// constructor sets all three to empty strings.
    /// </summary>
    private string msg;
    private string caption;
    private string imgLink;

    
    public FacebookWallPost () 
    {
        this.msg = string.Empty;
        this.caption = string.Empty;
        this.imgLink = string.Empty;
    }

    
    public FacebookWallPost (string msg,string caption,string imgLink) 
    {
        this.msg = msg;
        this.caption = caption;
        this.imgLink = imgLink;
    }

    
    public virtual string GetMsg () 
    {
        return this.msg;
    }

    
    public virtual void SetMsg (string msg) 
    {
        this.msg = msg;
    }

    
    public virtual string GetCaption () 
    {
        return this.caption;
    }

    
    public virtual void SetCaption (string caption) 
    {
        this.caption = caption;
    }

    
    public virtual string GetImgLink () 
    {
        return this.imgLink;
    }

    
    public virtual void SetImgLink (string link) 
    {
        this.imgLink = link;
    }
}
