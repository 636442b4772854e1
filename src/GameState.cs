using System;
using System.Collections;

/// <summary>
/// The parsed game state besides the player's figures: the ids the server knows the player by
/// and the prizes collected, counted by their "type,key".
/// </summary>
[Serializable]
public class GameState
{
	private string deviceId;
	private string gameId;
	private string adId;
	private Hashtable prizes;

	public GameState()
	{
		this.deviceId = string.Empty;
		this.gameId = string.Empty;
		this.adId = string.Empty;
		this.prizes = new Hashtable();
	}

	public GameState(string deviceId, string gameId, string adId, Hashtable prizes)
	{
		this.deviceId = deviceId;
		this.gameId = gameId;
		this.adId = adId;
		this.prizes = prizes;
	}

	public virtual string GetDeviceId()
	{
		return this.deviceId;
	}

	public virtual string GetGameId()
	{
		return this.gameId;
	}

	public virtual string GetAdId()
	{
		return this.adId;
	}

	public virtual Hashtable GetPrizes()
	{
		return this.prizes;
	}

	public virtual int GetPrizeCount(string prizeId)
	{
		return prizes.Contains(prizeId) ? (int)prizes[prizeId] : 0;
	}

	public virtual void AddPrize(string prizeId)
	{
		prizes[prizeId] = GetPrizeCount(prizeId) + 1;
	}
}
