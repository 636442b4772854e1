using System;

/// <summary>
/// The rate-app dialog's text, store links by device and game type, and the seconds between its
/// showings, from the config's rateApp.
/// </summary>
[Serializable]
public class RateAppModal
{
	private string rateAppMessage;
	private string appLink;
	private string appLink2;
	private string appLinkHD;
	private string appLinkHD2;
	private int interval;

	public RateAppModal()
	{
		this.rateAppMessage = string.Empty;
		this.appLink = string.Empty;
		this.appLink2 = string.Empty;
		this.appLinkHD = string.Empty;
		this.appLinkHD2 = string.Empty;
	}

	public RateAppModal(string rateAppMessage, string appLink, string appLink2, string appLinkHD, string appLinkHD2, int interval)
	{
		this.rateAppMessage = rateAppMessage;
		this.appLink = appLink;
		this.appLink2 = appLink2;
		this.appLinkHD = appLinkHD;
		this.appLinkHD2 = appLinkHD2;
		this.interval = interval;
	}

	public virtual string GetRateAppMessage()
	{
		return this.rateAppMessage;
	}

	public virtual string GetAppLink()
	{
		return this.appLink;
	}

	public virtual string GetAppLink2()
	{
		return this.appLink2;
	}

	public virtual string GetAppLinkHD()
	{
		return this.appLinkHD;
	}

	public virtual string GetAppLinkHD2()
	{
		return this.appLinkHD2;
	}

	/// <summary>
	/// 0 when the config sets no interval: the dialog is then never scheduled.
	/// </summary>
	public virtual int GetInterval()
	{
		return this.interval;
	}
}
