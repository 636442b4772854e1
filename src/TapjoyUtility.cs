/*
 * Gets the game type string from Utility and passes it to every "initialize" method on the given
 * GameObject.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TapjoyUtility : MonoBehaviour {

    public virtual void GetGameType(GameObject gameObject)
    {
		string gameType = Utility.GetGameType ();
        Debug.Log("C#:c#-------------- " + gameType);
        gameObject.SendMessage("initialize", gameType);
    }
}
