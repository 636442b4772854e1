using System;
using UnityEngine;

/// <summary>
/// Holds the wall post of the prize being redeemed until the player's OK shares it.
/// </summary>
[Serializable]
public class PrizeGenerationController : MonoBehaviour
{
	[NonSerialized]
	public static FacebookWallPost prizeRedeemFbPost = null;
}
