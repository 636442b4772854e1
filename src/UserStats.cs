/*
 * Holds the player's figures as plain fields behind getters. Most can be set one by one
 * afterwards, but the silver rate and slot card come only from the full constructor. The
 * parameterless constructor leaves every figure at zero except the silver rate, which starts at
 * -1, off.
 */
using System;

/// <summary>
/// The player's figures, read from the game state and changed through GameStateController.
/// </summary>
[Serializable]
public class UserStats
{
	private int coins;
	private int xp;
	private int level;
	private int wallCoinCount;
	private float shakePoints;
	/// <summary>
	/// -1 is off; otherwise every Nth dropped coin is silver.
	/// </summary>
	private int basicToSilverRate;
	private int slotCard;

	public UserStats()
	{
		this.basicToSilverRate = -1;
	}

	/// <summary>
	/// Copies each figure as given, with no range check.
	/// </summary>
	public UserStats(int coins, int xp, int level, int wallCoinCount, float shakePoints, int basicToSilverRate, int slotCard)
	{
		this.coins = coins;
		this.xp = xp;
		this.level = level;
		this.wallCoinCount = wallCoinCount;
		this.shakePoints = shakePoints;
		this.basicToSilverRate = basicToSilverRate;
		this.slotCard = slotCard;
	}

	public virtual int GetCoins()
	{
		return this.coins;
	}

	public virtual void SetCoins(int coins)
	{
		this.coins = coins;
	}

	public virtual int GetXp()
	{
		return this.xp;
	}

	public virtual void SetXp(int xp)
	{
		this.xp = xp;
	}

	public virtual int GetLevel()
	{
		return this.level;
	}

	public virtual void SetLevel(int level)
	{
		this.level = level;
	}

	public virtual int GetWallCoinCount()
	{
		return this.wallCoinCount;
	}

	public virtual void SetWallCoinCount(int wallCoinCount)
	{
		this.wallCoinCount = wallCoinCount;
	}

	public virtual float GetShakePoints()
	{
		return this.shakePoints;
	}

	public virtual void SetShakePoints(float shakePoints)
	{
		this.shakePoints = shakePoints;
	}

	/// <summary>
	/// Utility.PrepareGameState sends this as silverRate, so a rate that is off reaches the server
	/// as -1.
	/// </summary>
	public virtual int GetBasicToSilverRate()
	{
		return this.basicToSilverRate;
	}

	public virtual int GetSlotCard()
	{
		return this.slotCard;
	}
}
