using System;

/// <summary>
/// The game configuration read from config.txt.
/// </summary>
[Serializable]
public class GameConfiguration
{
	/// <summary>
	/// Without a value in the config, the coin bank refills every 30 s, the countdown HUDScript
	/// starts from.
	/// </summary>
	private int onlineCoinRegenInterval = 30;
	private int vungleCoinPayout;
	private RateAppModal rateAppModal;

	public GameConfiguration()
	{
		this.rateAppModal = new RateAppModal();
	}

	public GameConfiguration(int onlineCoinRegenInterval, int vungleCoinPayout, RateAppModal rateAppModal)
	{
		if (onlineCoinRegenInterval > 0)
		{
			this.onlineCoinRegenInterval = onlineCoinRegenInterval;
		}
		this.vungleCoinPayout = vungleCoinPayout;
		this.rateAppModal = rateAppModal;
	}

	public virtual int GetOnlineCoinRegenInterval()
	{
		return this.onlineCoinRegenInterval;
	}

	public virtual int GetVungleCoinPayout()
	{
		return this.vungleCoinPayout;
	}

	public virtual RateAppModal GetRateAppModal()
	{
		return this.rateAppModal;
	}
}
