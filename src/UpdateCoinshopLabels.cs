/*
 * Fills the four coin pack slots from MetaDataController's in-app items by display order, both at
 * Start and on each UpdateLabels post. Each slot gets a coin label, a sale tag and an extra-volume
 * tag, and the tag decides which of two buttons is shown.
 */
using System;
using UnityEngine;

[Serializable]
public class UpdateCoinShopLabels : MonoBehaviour
{
	public UILabel[] labels;

	public UILabel[] tags;

	public UISprite[] saleTag;

	public UIImageButton[] buttons;

	public UpdateCoinShopLabels()
	{
		this.labels = new UILabel[4];
		this.tags = new UILabel[4];
		this.saleTag = new UISprite[4];
		// Slots 1 to 3 toggle buttons[i] against buttons[i + 3], so indexes 4 to 6 are the
		// alternates; index 0 is never changed here.
		this.buttons = new UIImageButton[7];
	}

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "UpdateLabels");
		UpdateLabels();
	}

	public virtual void UpdateLabels()
	{
		MetaDataController mdc = MetaDataController.GetMetaDataController();
		string extraVolume = string.Empty;
		int rewardAmount = 0;
		InAppItem inApp = null;
		for (int i = 0; i < 4; i++)
		{
			inApp = mdc.GetInAppItemForDisplayOrder(i);
			// A null item leaves that slot's labels, tags and buttons as they were.
			if (inApp != null)
			{
				rewardAmount = inApp.GetRewardAmount();
				if (rewardAmount > 0)
				{
					labels[i].text = "get " + rewardAmount + "\nCoins";
				}
				if (inApp.IsSaleEnabled() != 0)
				{
					saleTag[i].active = true;
				}
				else
				{
					saleTag[i].active = false;
				}
				if (i == 0)
				{
					tags[i].text = string.Empty;
				}
				else
				{
					extraVolume = string.Empty + inApp.GetExtraVolume();
					// The extra volume is checked as text, so an item reporting "undefined" shows
					// the alternate button and keeps its old tag text.
					if (!extraVolume.Contains("undefined"))
					{
						tags[i].text = extraVolume + "%";
						buttons[i].active = true;
						buttons[i + 3].active = false;
					}
					else
					{
						buttons[i].active = false;
						buttons[i + 3].active = true;
					}
				}
			}
		}
	}
}
