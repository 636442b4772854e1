/*
 * Sets up the recurring jobs on the shared TimerController: a local save with interval 300, a
 * server upload with 600, and pending purchase verification with 20. A Facebook post event with
 * interval 1 is built but only registered on request. Notifications can later register or
 * unregister the save, transaction and post events. Start must run before those notifications
 * arrive, because it is where the TimeEvent fields are created.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class EventScheduler : MonoBehaviour
{
	public virtual void Start ()
    {
        // A scene object named exactly "NetworkHandler" with a NetworkHandler component must
        // exist, or this lookup fails.
        networkHandlerScript=GameObject.Find("NetworkHandler").GetComponent<NetworkHandler>();
		timerController=TimerController.GetTimerController();
		
		NotificationCenter.DefaultCenter().AddObserver(this, "ScheduleSaveGameStateLocally");
		NotificationCenter.DefaultCenter().AddObserver(this, "UnScheduleSaveGameStateLocally");
        // The event is built once and kept, so UnScheduleSaveGameStateLocally can unregister this
        // same instance.
        saveGameTimerEvent = new TimeEvent(this, "SaveGameStateLocally",true,300);
		
        ScheduleSaveGameStateLocally();
		// This event is not stored in a field, so nothing here can unregister it later.
		timerController.RegisterEvent(new TimeEvent(this, "uploadGameStateOnServer",true,600));
		
		NotificationCenter.DefaultCenter().AddObserver(this, "ScheduleTimerForPendingTransactions");
		// Kept in a field so UploadPendingTransactionsOnServer can unregister itself once nothing
		// is pending.
		transactionTimerEvent=new TimeEvent(this,"UploadPendingTransactionsOnServer",false,20);
		ScheduleTimerForPendingTransactions();
		
		NotificationCenter.DefaultCenter().AddObserver(this, "ScheduleTimerForPendingFbWallPost");
		// Not registered here; only ScheduleTimerForPendingFbWallPost registers it.
		fbWallPostTimerEvent=new TimeEvent(this,"UploadPendingFeedsOnFbWall",false,1);
    }
	
	// Save Game state locally after certain time interval 
    public virtual void SaveGameStateLocally ()
    {
        string jsonString= Utility.PrepareGameState().stringify();
        Utility.SaveGameLocally(jsonString);
     }
	
	// Upload the game state on server after certain time interval 
	public virtual void uploadGameStateOnServer ()
    {
       json jsonObj= Utility.PrepareGameState();
       networkHandlerScript.SaveGameStateRequest(jsonObj);
    }
	
	//Upload In app Pending transactions on server
    public virtual void UploadPendingTransactionsOnServer ()
    {
       // The entries are not removed here. Each run re-sends every stored transaction until the
       // hashtable is empty. At that point the event unregisters itself until
       // ScheduleTimerForPendingTransactions is posted again.
       Hashtable transactionHash=MetaDataController.transactionHash;
        if(transactionHash.Count>0)
        {
            foreach (DictionaryEntry entry in transactionHash) 
             { 
                 Transaction trans=(Transaction)entry.Value; 
                 // The order of the request parameters is product identifier, transaction id, then
                 // base64 receipt.
                 Array requestParams=new Array();
                 requestParams.Add(trans.GetProductIdentifier());
                 requestParams.Add(trans.GetTransactionId());
                 requestParams.Add(trans.GetBase64EncodedTransactionReceipt());
                 networkHandlerScript.VerifyInAppPurchaseRequest(requestParams);
             } 			
        }
        else timerController.UnRegisterEvent(transactionTimerEvent); // Un Register the scheduled event.
    }
	
	public virtual void UploadPendingFeedsOnFbWall ()
    {
        var pendingPost=GameStateController.facebookPendingPost;
        var count=pendingPost.Count;
        FacebookWallPost fbWallPost=null;
        if(count>0)
        {
            for (var i = 0; i < count; i ++) 
            {
                fbWallPost=(FacebookWallPost)pendingPost[i];
            }
        }
    }
	
	public virtual void ScheduleTimerForPendingTransactions ()
    {
		timerController.RegisterEvent(transactionTimerEvent);
	}
	
	public virtual void ScheduleTimerForPendingFbWallPost ()
    {
		timerController.RegisterEvent(fbWallPostTimerEvent);
	}

	public virtual void ScheduleSaveGameStateLocally ()
    {
		timerController.RegisterEvent(saveGameTimerEvent);
	}
	
	public virtual void UnScheduleSaveGameStateLocally ()
    {
		timerController.UnRegisterEvent(saveGameTimerEvent);
	}
	
	public virtual void SuspendProcessingDialog ()
    {

	}
    private NetworkHandler networkHandlerScript;
    private TimerController timerController;
	private TimeEvent transactionTimerEvent;
    private TimeEvent fbWallPostTimerEvent;
    private TimeEvent saveGameTimerEvent;
}
