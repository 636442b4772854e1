using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The game metadata: in-app items in their order, prize, table and special-coin items by their
/// "type,key", levels by level number, the game configuration, daily challenges by date string and
/// their tasks by task id. A Set method replaces its table; an Add method adds to it.
/// </summary>
[Serializable]
public class Metadata
{
	private Array inApp = new Array();
	private Hashtable prizeItems = new Hashtable();
	private Hashtable tableItems = new Hashtable();
	private Hashtable specialCoinItems = new Hashtable();
	private Hashtable levels = new Hashtable();
	private Hashtable dailyChallenges = new Hashtable();
	private Hashtable dailyChallengeTasks = new Hashtable();
	private GameConfiguration gameConfig = new GameConfiguration();

	public virtual Array GetInApp()
	{
		return this.inApp;
	}

	public virtual void SetInApp(Array inApp)
	{
		this.inApp = inApp;
	}

	public virtual Hashtable GetPrizeItems()
	{
		return this.prizeItems;
	}

	public virtual void SetPrizeItems(Array items)
	{
		prizeItems = ByKey(items, item => ((PrizeItem)item).GetUniqueId());
	}

	public virtual Hashtable GetTableItems()
	{
		return this.tableItems;
	}

	public virtual void SetTableItems(Array items)
	{
		tableItems = ByKey(items, item => ((TableItem)item).GetUniqueId());
	}

	public virtual Hashtable GetSpecialCoinItems()
	{
		return this.specialCoinItems;
	}

	public virtual void SetSpecialCoinItems(Array items)
	{
		specialCoinItems = ByKey(items, item => ((SpecialCoinItem)item).GetUniqueId());
	}

	public virtual Hashtable GetLevels()
	{
		return this.levels;
	}

	public virtual void SetLevels(Array levels)
	{
		this.levels = ByKey(levels, level => ((Level)level).GetLevelNo());
	}

	public virtual void AddNewLevel(Level level)
	{
		levels[level.GetLevelNo()] = level;
	}

	public virtual GameConfiguration GetGameConfig()
	{
		return this.gameConfig;
	}

	public virtual void SetGameConfig(GameConfiguration gameConfig)
	{
		this.gameConfig = gameConfig;
	}

	public virtual Hashtable GetDailyChallenges()
	{
		return this.dailyChallenges;
	}

	public virtual void SetDailyChallenges(Array challenges)
	{
		dailyChallenges = ByKey(challenges, challenge => ((DailyChallenge)challenge).GetChallengeDate());
	}

	public virtual void AddDailyChallenge(DailyChallenge dailyChallenge)
	{
		dailyChallenges[dailyChallenge.GetChallengeDate()] = dailyChallenge;
	}

	public virtual Hashtable GetDailyChallengeTasks()
	{
		return this.dailyChallengeTasks;
	}

	public virtual void SetDailyChallengeTasks(Array tasks)
	{
		dailyChallengeTasks = ByKey(tasks, task => ((DailyChallengeTask)task).GetTaskId());
	}

	/// <summary>
	/// A table of the items by their key; of two with the same key the later one stays.
	/// </summary>
	private static Hashtable ByKey(Array items, Func<object, object> key)
	{
		Hashtable table = new Hashtable();
		foreach (object item in items)
		{
			table[key(item)] = item;
		}
		return table;
	}
}
