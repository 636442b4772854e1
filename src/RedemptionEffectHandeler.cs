/*
 * Shows "+N" coins on a label, grows it to 1.3 scale over half a second, then shrinks it almost to
 * nothing after one second.
 */
using System;
using UnityEngine;

[Serializable]
public class RedemptionEffectHandeler : MonoBehaviour
{
	public UILabel coinAdd;
	public GameObject labelGameObject;

	public virtual void Start()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "PlayCoinAddAnimation");
	}

	public virtual void PlayCoinAddAnimation(Notification notification)
	{
		// The notification data is converted to an int, so it must hold a number.
		int coins = Convert.ToInt32(notification.data);
		coinAdd.text = "+" + coins;
		iTween.ScaleTo(labelGameObject, iTween.Hash(new object[]
		{
			"x",
			1.3f,
			"y",
			1.3f,
			"time",
			0.5f
		}));
		Invoke("AnimationTweenComplete", 1f);
	}

	public virtual void AnimationTweenComplete()
	{
		iTween.ScaleTo(labelGameObject, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"time",
			0.5f
		}));
	}
}
