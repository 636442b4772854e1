/*
 * Maps a click on NoBtn to the HideUpdatePopup notification and on YesBtn to OpenItune, going by
 * the clicked object's name.
 */
using UnityEngine;

[System.Serializable]
public class UpdateEvents : MonoBehaviour
{
    public virtual void OnClick ()
    {
        string name = transform.gameObject.name;
        if(name.Equals("NoBtn"))
			NotificationCenter.DefaultCenter().PostNotification(this, "HideUpdatePopup");
		else if(name.Equals("YesBtn"))
    		NotificationCenter.DefaultCenter().PostNotification(this, "OpenItune");
    }
}
