/*
 * Turns taps on HUD buttons into actions, chosen by the tapped object's name. Taps are ignored
 * while the game is paused, so HUD buttons are inert while a window is open. Most cases post a
 * notification for HUDScript or HudPanel to handle. The Shake and wall cases act at once, and the
 * leaderboard case opens the overlay. Names with no case do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

[Serializable]
public class HudEvents : MonoBehaviour
{
    public virtual void OnTap()
    {
        // The Show handlers clear isGameRunning, so this check blocks HUD taps while any window is
        // open.
        if (!GameStateController.isGameRunning)
        {
            return;
        }
        string name = gameObject.name;
        // Any accepted tap first removes the tap area, whatever button it hit.
        if (GameStateController.isTapAreaVisible)
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "DestroyTapArea");
        }
        switch (name)
        {
            case "FreeCoins":
                // HideArrows and DefaultHudPanel run before the window opens, closing the side
                // drawer first.
                NotificationCenter.DefaultCenter().PostNotification(this, "HideArrows");
                NotificationCenter.DefaultCenter().PostNotification(this, "DefaultHudPanel");
                NotificationCenter.DefaultCenter().PostNotification(this, "ShowFreeCoin");
                break;
            case "Shake":
                NotificationCenter.DefaultCenter().PostNotification(this, "Shake");
                break;
            case "ActivateWallCoin":
                GameStateController.GetGameStateController().ActivateWalls();
                break;
            case "Menu":
                NotificationCenter.DefaultCenter().PostNotification(this, "HideArrows");
                NotificationCenter.DefaultCenter().PostNotification(this, "DefaultHudPanel");
                NotificationCenter.DefaultCenter().PostNotification(this, "ShowMainMenu");
                break;
            // Accepted but has no action.
            case "Slots":
                break;
            case "CoinShop":
                NotificationCenter.DefaultCenter().PostNotification(this, "HideArrows");
                // Pauses immediately; ShowCoinShop clears the same flag again.
                GameStateController.isGameRunning = false;
                NotificationCenter.DefaultCenter().PostNotification(this, "ShowCoinShop");
                break;
            case "Prizes":
                NotificationCenter.DefaultCenter().PostNotification(this, "HideArrows");
                NotificationCenter.DefaultCenter().PostNotification(this, "ShowPrizeCabinet");
                break;
            // Both drawer states toggle the drawer through HudPanel.MoveHudPanel.
            case "Expanded":
            case "Collapsed":
                NotificationCenter.DefaultCenter().PostNotification(this, "MoveHudPanel");
                break;
            case "DailyChallenge":
                NotificationCenter.DefaultCenter().PostNotification(this, "ShowDailyChallenge");
                break;
            case "Leaderboard":
                Debug.Log("Game Circle Loader....... ShowLeaderboardsOverlay");
                AGSLeaderboardsClient.ShowLeaderboardsOverlay();
                break;
        }
    }

    /// <summary>
    /// Logs the error only; nothing in the HUD changes.
    /// </summary>
    public virtual void RequestLeaderboardsFailedEvent(string error)
    {
        Debug.Log("Game Circle Loader----RequestLeaderboardsFailedEvent----" + error);
    }

    public virtual void RequestLeaderboardsSucceededEvent(List<AGSLeaderboard> list)
    {
        Debug.Log("Game Circle Loader----RequestLeaderboardsSucceededEvent---- List Size: " + list.Count);
    }

    /// <summary>
    /// Routes clicks through the same name dispatch as taps.
    /// </summary>
    public virtual void OnClick()
    {
        OnTap();
    }
}
