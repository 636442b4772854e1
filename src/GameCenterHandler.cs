/*
 * Returns the stored user id and name from PlayerPrefs, keeping the last value read, which starts
 * as empty, when a key is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine;

[Serializable]
public class GameCenterHandler : MonoBehaviour{
	
	private string userId;
	private string userName;

	public GameCenterHandler ()
	{
		this.userId = string.Empty;
		this.userName = string.Empty;
	}	
	
	public virtual void AuthenticateUser()
	{
	}
	
	
	/// <summary>
	/// This starts authentication with ProcessAuthentication as its callback, then returns an
	/// enumerator over an empty list, so it yields nothing.
	/// </summary>
	private IEnumerator callGameCenter(string callBack)
	{
		Social.localUser.Authenticate(ProcessAuthentication);
		return new ArrayList().GetEnumerator();
	}
	


	public virtual string GetUserID() {
		if(PlayerPrefs.HasKey("game_center_user_id"))
		{
			userId = PlayerPrefs.GetString("game_center_user_id");
		}
		return this.userId;	
	}
	
	public virtual string GetUserName() {
		if(PlayerPrefs.HasKey("game_center_user_name"))
		{
			userName = PlayerPrefs.GetString("game_center_user_name");
		}
		return userName;	
	}
	
	void ProcessAuthentication (bool success) {
	}
}
