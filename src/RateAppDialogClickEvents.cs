/*
 * Turns a click on an object named YesBtn or NoBtn into the RateAppDialogYes or RateAppDialogNo
 * notification; other names do nothing.
 */
using UnityEngine;

[System.Serializable]
public class RateAppDialogClickEvents : MonoBehaviour
{

    public virtual void OnClick ()
    {
        string flag = gameObject.name;
		switch (flag)
        { 
		case "YesBtn":
			NotificationCenter.DefaultCenter().PostNotification(this, "RateAppDialogYes");
			break; 
		case "NoBtn":
			NotificationCenter.DefaultCenter().PostNotification(this, "RateAppDialogNo");
			break; 
		}
    }
}
