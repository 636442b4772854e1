using System;

/// <summary>
/// A coin pack of the coin shop, from the metadata's in-app items.
/// </summary>
[Serializable]
public class InAppItem
{
	private string productIdentifier;
	private int rewardAmount;
	private int displayOrder;
	private int saleEnabled;
	private string extraVolume;

	public InAppItem()
	{
		this.productIdentifier = string.Empty;
		this.extraVolume = "undefined";
	}

	public InAppItem(string productIdentifier, int rewardAmount, int displayOrder, int saleEnabled, string extraVolume)
	{
		this.productIdentifier = productIdentifier;
		this.rewardAmount = rewardAmount;
		this.displayOrder = displayOrder;
		this.saleEnabled = saleEnabled;
		this.extraVolume = extraVolume;
	}

	public virtual string GetProductIdentifier()
	{
		return this.productIdentifier;
	}

	public virtual int GetRewardAmount()
	{
		return this.rewardAmount;
	}

	public virtual int GetDisplayOrder()
	{
		return this.displayOrder;
	}

	public virtual int IsSaleEnabled()
	{
		return this.saleEnabled;
	}

	/// <summary>
	/// The bonus percentage, or "undefined" when the pack has none.
	/// </summary>
	public virtual string GetExtraVolume()
	{
		return this.extraVolume;
	}
}
