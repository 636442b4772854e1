/*
 * Handles clicks on coin shop buttons by the GameObject's name: closing the shop, showing the coin
 * tab, or buying one of four coin packs by display order. A purchase checks reachability, then
 * picks a path by comparing the two package name constants. Every outcome is reported as a
 * NotificationCenter post, so other observers open and close the dialogs.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinShopEvents : MonoBehaviour
{
	public MetaDataController metaDataController;

	public virtual void Start()
	{
		// Needed before any purchase click, since PurchaseCoins uses this controller to turn a
		// display order into a product id.
		metaDataController = MetaDataController.GetMetaDataController();
	}

	public virtual void OnClick()
	{
		string name = transform.gameObject.name;
		if (name == "close-btn")
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
		}
		else if (name == "coin-tab")
		{
			// UpdateLabels is posted first, so UpdateCoinShopLabels refreshes the pack labels as
			// CoinShop shows the coin tab.
			NotificationCenter.DefaultCenter().PostNotification(this, "UpdateLabels");
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowCoinTab");
		}
		else if (name == "btn01")
		{
			// Buttons btn01 to btn04 map to display orders 0 to 3; a -untag name buys the same
			// order as its tagged twin.
			PurchaseCoins(0);
		}
		else if (name == "btn02" || name == "btn02-untag")
		{
			PurchaseCoins(1);
		}
		else if (name == "btn03" || name == "btn03-untag")
		{
			PurchaseCoins(2);
		}
		else if (name == "btn04" || name == "btn04-untag")
		{
			PurchaseCoins(3);
		}
	}

	public virtual void PurchaseCoins(int displayOrderNumber)
	{
		// The dialog is shown before the network check; the no-internet and no-payments branches
		// close it again with ClosePopups.
		NotificationCenter.DefaultCenter().PostNotification(this, "ShowDialog");

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowInternetDialog");
		}
		else
		{
			string bundleIdentifier = Constants.ANDROID_PACKAGE_NAME;
			// On this branch only CanMakePayment is checked, not IsStoreReady.
			if (bundleIdentifier == Constants.AMAZON_PACKAGE_NAME)
			{
				Debug.Log("Amazon--------------1");

				if (StoreKitHandler.CanMakePayment())
				{
					NotificationCenter.DefaultCenter().PostNotification(this, "ShowProgressDialog");
					StoreKitHandler.PurchaseProduct(metaDataController.GetProductIdForDisplayOrder(displayOrderNumber));
				}
				else
				{
					NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
				}
			}
			else
			{
				// If payments cannot be made, the dialog from the top is closed again.
				if (StoreKitHandler.IsStoreReady())
				{
					if (StoreKitHandler.CanMakePayment())
					{
						NotificationCenter.DefaultCenter().PostNotification(this, "ShowProgressDialog");
						StoreKitHandler.PurchaseProduct(metaDataController.GetProductIdForDisplayOrder(displayOrderNumber));
					}
					else
					{
						NotificationCenter.DefaultCenter().PostNotification(this, "ClosePopups");
					}
				}
				else
				{
					NotificationCenter.DefaultCenter().PostNotification(this, "ShowItuneDialog");
				}
			}

		}
	}
}
