using System;
using UnityEngine;

/// <summary>
/// Shows the level-up panel for the level posted with "ShowLevelUp" and clears the level that
/// waited under Constants.SHOW_LEVEL_UP; ClosePopup hides the panel again.
/// </summary>
[Serializable]
public class LevelUpPopup : MonoBehaviour
{
	public UIPanel levelup;
	public UILabel level;
	public UIPanel HUD;

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowLevelUp");
	}

	public virtual void ShowLevelUp(Notification notification)
	{
		PlayerPrefs.SetString(Constants.SHOW_LEVEL_UP, string.Empty);
		GameStateController.isGameRunning = false;
		HUDScript.isAnyWindowOpen = true;
		HUD.active = false;
		level.text = "level " + notification.data;
		levelup.active = true;
	}
}
