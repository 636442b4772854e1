// Stand-ins for the ad, analytics, sign-in, leaderboard and store SDKs: each call is logged in one
// plain line with its arguments. Nobody is signed in, no video is available, and the store never
// completes a purchase: it answers unpaid. StoreKitHandler.storeReady and canMakePayments stand
// for the device's store state: both true unless the start or a test says otherwise.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class StandIn
{
	public static void Log(string call, params object[] args)
	{
		Debug.Log(call + "(" + string.Join(", ", args.SelectMany(a => a as object[] ?? new[] { a })) + ")");
	}
}

public static class Apsalar
{
	public static void SendEvent(string eventName, params object[] args)
	{
		StandIn.Log("Apsalar.SendEvent", eventName, args);
	}
}

public static class FacebookHandler
{
	public static bool IsSessionValid()
	{
		StandIn.Log("FacebookHandler.IsSessionValid");
		return false;
	}

	public static void Login()
	{
		StandIn.Log("FacebookHandler.Login");
	}

	public static void PostMessageWithExtras(string message, string imageLink, string caption)
	{
		StandIn.Log("FacebookHandler.PostMessageWithExtras", message, imageLink, caption);
	}
}

public static class StoreKitHandler
{
	public static bool storeReady = true;
	public static bool canMakePayments = true;

	public static bool IsStoreReady()
	{
		StandIn.Log("StoreKitHandler.IsStoreReady");
		return storeReady;
	}

	public static bool CanMakePayment()
	{
		StandIn.Log("StoreKitHandler.CanMakePayment");
		return canMakePayments;
	}

	public static void PurchaseProduct(string productIdentifier)
	{
		StandIn.Log("StoreKitHandler.PurchaseProduct", productIdentifier);
	}
}

public static class Kiip
{
	public static void saveMoment(string moment)
	{
		StandIn.Log("Kiip.saveMoment", moment);
	}
}

public static class VungleComboUI
{
	public static bool ShowVideoAdd()
	{
		StandIn.Log("VungleComboUI.ShowVideoAdd");
		return false;
	}
}

public static class AppEngagePlugin
{
	public static void completeAction(string action)
	{
		StandIn.Log("AppEngagePlugin.completeAction", action);
	}
}

// The offer-wall plugin's object: at its start it asks the scripts beside it for the game type,
// which they send back as "initialize".
public class TapjoySample : MonoBehaviour
{
	void Start()
	{
		SendMessage("GetGameType", gameObject);
	}

	void initialize(string gameType)
	{
		StandIn.Log("TapjoySample.initialize", gameType);
	}

	public void ShowOfferWalls()
	{
		StandIn.Log("TapjoySample.ShowOfferWalls");
	}
}

public static class AGSLeaderboardsClient
{
	public static void ShowLeaderboardsOverlay()
	{
		StandIn.Log("AGSLeaderboardsClient.ShowLeaderboardsOverlay");
	}
}

public class AGSLeaderboard
{
}
