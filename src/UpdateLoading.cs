/*
 * Shows a loading screen: it picks the splash image for the device and fills a bar and a
 * percentage label from the static workDone. Start registers a timer event that calls
 * updateLoadingProgress, which adds 3 to workDone, and Update redraws the bar every frame from
 * that value.
 */
using UnityEngine;

[System.Serializable]
public class UpdateLoading : MonoBehaviour 
{
    public UISprite loadingGeneral;
    public UISprite loadingIphone5;
    public UISprite loadingIpad;
    public UIFilledSprite loadingBar;
    public UILabel label;
    [System.NonSerialized]
    public static float workDone =0;
    private TimerController timerController;
    private float totalWork = 100;

    
    public virtual void Start () 
    {
        this.timerController = TimerController.GetTimerController();
        NotificationCenter.DefaultCenter().AddObserver(this,"UpdateImage");
        this.UpdateImage();
        this.timerController.RegisterEvent(new TimeEvent(this,"updateLoadingProgress",true,1));
    }

    
    public virtual void UpdateImage () 
    {
        Debug.Log("Device Generation : " + iPhoneSettings.generation);
        // Every listed iPad generation, unknown iPads included, gets the iPad image. Only iPhone5
        // gets its own image, and every other device uses the general one.
        if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || iPhoneSettings.generation == iPhoneGeneration.iPad2Gen 
            || iPhoneSettings.generation == iPhoneGeneration.iPad3Gen || iPhoneSettings.generation == iPhoneGeneration.iPad4Gen || iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen 
            || iPhoneSettings.generation == iPhoneGeneration.iPadUnknown)
        {
            loadingIpad.active = true;
            loadingIphone5.active = false;
            loadingGeneral.active = false;
        }
        else if(iPhoneSettings.generation == iPhoneGeneration.iPhone5)
        {
            loadingIphone5.active = true;
            loadingGeneral.active = false;
            loadingIpad.active = false;
        }
        else
        {
            loadingGeneral.active = true;
            loadingIphone5.active = false;
            loadingIpad.active = false;
        }
    }

    
    public virtual void Update () 
    {
        // The value is capped at 0.95 so the bar never looks full. workDone 30 shows 30%, while
        // workDone 96, reached after 32 calls, shows 95%.
        float value = (workDone/this.totalWork);
        if(value >0.95f)
        {
            value = 0.95f;
        }

        float percent = value * 100;
        
        this.label.text = percent + "%";
        this.loadingBar.fillAmount = value;
    }

    
    public virtual void updateLoadingProgress () 
    {
        workDone += 3;
    }
}
