using System;

/// <summary>
/// One entry of the level table, as in the level string of GameDataLoading.
/// </summary>
[Serializable]
public class Level
{
	private int requiredXp;
	private int levelNo;
	private int regenLimit;

	public Level(int requiredXp, int levelNo, int regenLimit)
	{
		this.requiredXp = requiredXp;
		this.levelNo = levelNo;
		this.regenLimit = regenLimit;
	}

	/// <summary>
	/// XP at which this level is left for the next one.
	/// </summary>
	public virtual int GetRequiredXp()
	{
		return this.requiredXp;
	}

	public virtual int GetLevelNo()
	{
		return this.levelNo;
	}

	/// <summary>
	/// Coins below which the coin bank refills itself at this level.
	/// </summary>
	public virtual int GetRegenLimit()
	{
		return this.regenLimit;
	}
}
