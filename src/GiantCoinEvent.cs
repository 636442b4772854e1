/*
 * Posts one GiantShake when this coin first hits the table, the slider or another coin during
 * play, then stays quiet until re-armed.
 */
using System;
using UnityEngine;

[Serializable]
public class GiantCoinEvent : MonoBehaviour {
	
	private bool isShaked = false;

	/// <summary>
	/// Passing false re-arms the shake for the next qualifying collision.
	/// </summary>
	public virtual void SetGiantShakeFlag(bool val){
		this.isShaked = val;
	}

	
	public virtual void OnCollisionEnter (Collision collidingObj)
	{
		string collidingObjName = collidingObj.gameObject.name;	
		string collidingObjTag = collidingObj.gameObject.tag;	


		if(!this.isShaked && //added to make sure that its one time shake per gaian coin
			GameStateController.isGameRunning
		   && !HUDScript.isAnyWindowOpen)
		{
			if(collidingObjName == "Table" || collidingObjName == "Slider" || collidingObjTag == "Coins")
			{
				this.isShaked = true;
				NotificationCenter.DefaultCenter().PostNotification(this,"GiantShake",1.0f);
			}

		}
		
	}	
}
