/*
 * Switches the coin shop between its coin tab and its spin tab, and shows the player's coin and
 * slot card counts from GameStateController. Every tab switch refreshes both labels, and so does a
 * posted SpinCoinCount.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinShop : MonoBehaviour
{
	public UISprite coinTabEnabled;

	public UISprite coinTabDisabled;

	public UISprite spinTabEnabled;

	public UISprite spinTabDisabled;

	public GameObject coinTab;

	public GameObject spinTab;

	public UILabel spinCount;

	public UILabel coinCount;

	public GameStateController gameState;

	public virtual void Start()
	{
		ShowCoinTab();
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowCoinTab");
		NotificationCenter.DefaultCenter().AddObserver(this, "ShowSpinTab");
		NotificationCenter.DefaultCenter().AddObserver(this, "SpinCoinCount");
		SpinCoinCount();
	}

	public virtual void ShowSpinTab()
	{
		// Depth 103 puts the selected tab's enabled sprite and the other tab's disabled sprite
		// above the pair at 100; ShowCoinTab swaps these values.
		spinTabEnabled.depth = 103;
		spinTabDisabled.depth = 100;
		coinTabDisabled.depth = 103;
		coinTabEnabled.depth = 100;
		coinTab.active = false;
		spinTab.active = true;
		SpinCoinCount();
	}

	public virtual void ShowCoinTab()
	{
		spinTabEnabled.depth = 100;
		spinTabDisabled.depth = 103;
		coinTabDisabled.depth = 100;
		coinTabEnabled.depth = 103;
		coinTab.active = true;
		spinTab.active = false;
		SpinCoinCount();
	}

	public virtual void SpinCoinCount()
	{
		if (gameState == null)
		{
			gameState = GameStateController.GetGameStateController();
		}
		// Appending string.Empty turns each number into label text.
		coinCount.text = gameState.GetCoins() + string.Empty;
		spinCount.text = gameState.GetSlotCard() + string.Empty;
	}
}
