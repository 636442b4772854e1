using System;

/// <summary>
/// A prize of the metadata; prizes of one type form a set, told apart by their key.
/// </summary>
[Serializable]
public class PrizeItem
{
	private int prizeType;
	private int prizeKey;
	private string name;

	public PrizeItem(int prizeType, int prizeKey, string name)
	{
		this.prizeType = prizeType;
		this.prizeKey = prizeKey;
		this.name = name;
	}

	public virtual int GetPrizeType()
	{
		return this.prizeType;
	}

	public virtual int GetPrizeKey()
	{
		return this.prizeKey;
	}

	public virtual string GetName()
	{
		return this.name;
	}

	/// <summary>
	/// "type,key", the key of the metadata's prize table and of the player's prize counts.
	/// </summary>
	public virtual string GetUniqueId()
	{
		return this.prizeType + "," + this.prizeKey;
	}
}
