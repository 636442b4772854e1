using System;
using UnityEngine;

/// <summary>
/// Lazily created singleton that hands out special coins by their metadata key, such as
/// Constants.SILVER_COIN.
/// </summary>
[Serializable]
public class SpecialCoinGenerationController : MonoBehaviour
{
	[NonSerialized]
	private static SpecialCoinGenerationController specialCoinGenerationController = null;

	public static SpecialCoinGenerationController GetSpecialCoinGenerationController()
	{
		if (specialCoinGenerationController == null)
		{
			GameObject gameObject = new GameObject("Special Coin Generation Controller");
			specialCoinGenerationController = (SpecialCoinGenerationController)gameObject.AddComponent(typeof(SpecialCoinGenerationController));
		}
		return specialCoinGenerationController;
	}

	/// <summary>
	/// A coin named after its metadata item, tagged as ShakeMeter searches special coins.
	/// </summary>
	public virtual GameObject GetSpecialCoinFromPool(string key)
	{
		SpecialCoinItem item = MetaDataController.GetMetaDataController().GetSpecialCoinItem(key);
		GameObject coin = new GameObject(item != null ? item.GetName() : key);
		coin.tag = "SpecialCoins";
		coin.AddComponent(typeof(Rigidbody));
		return coin;
	}
}
