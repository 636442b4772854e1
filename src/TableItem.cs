using System;

/// <summary>
/// An item that lies on the table, from the metadata; its "type,key" is its key there.
/// </summary>
[Serializable]
public class TableItem
{
	private string uniqueId;

	public TableItem(string uniqueId)
	{
		this.uniqueId = uniqueId;
	}

	public virtual string GetUniqueId()
	{
		return this.uniqueId;
	}
}
