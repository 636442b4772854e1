using System;

/// <summary>
/// A special coin of the metadata, such as the silver coin; its "type,key" is its key there.
/// </summary>
[Serializable]
public class SpecialCoinItem
{
	private string uniqueId;
	private string name;

	public SpecialCoinItem(string uniqueId, string name)
	{
		this.uniqueId = uniqueId;
		this.name = name;
	}

	public virtual string GetUniqueId()
	{
		return this.uniqueId;
	}

	public virtual string GetName()
	{
		return this.name;
	}
}
