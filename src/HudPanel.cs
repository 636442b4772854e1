/*
 * Slides the side drawer hudPanel on its local x between a closed position, backX, and an open one
 * 90 units to the left. canMoveForward is true while the drawer is closed. canMove blocks any new
 * move for one second, the tween's duration. OpenSideDrawer runs every 10 seconds and only opens
 * it. MoveHudPanel toggles it, and DefaultHudPanel only closes it. Each move flips the sign of
 * ExpandedBackground's depth, so the sign tracks the drawer state.
 */
using System;
using UnityEngine;

[Serializable]
public class HudPanel : MonoBehaviour
{
	public bool canMoveForward;
	public GameObject hudPanel;
	public bool canMove;
	public UISprite ExpandedBackground;
	private float backX;
	private float frontX;

	public HudPanel()
	{
		canMoveForward = true;
		canMove = true;
	}

	public virtual void Start()
	{
		backX = hudPanel.transform.localPosition.x;
		// For example, backX 300 gives frontX 210.
		frontX = backX - 90;
		// Reads the position again after one second and recomputes both ends from it.
		Invoke("UpdateReference", 1f);
		NotificationCenter.DefaultCenter().AddObserver(this, "MoveHudPanel");
		NotificationCenter.DefaultCenter().AddObserver(this, "DefaultHudPanel");
		InvokeRepeating("OpenSideDrawer", 10f, 10f);
	}

	public virtual void OnDestroy()
	{
		// Stops the repeating auto-open once the object is destroyed.
		CancelInvoke("OpenSideDrawer");
	}

	public virtual void OpenSideDrawer()
	{
		if (canMove)
		{
			canMove = false;
			// MoveComplete re-enables moves after one second, matching the tween time.
			Invoke("MoveComplete", 1f);
			if (canMoveForward)
			{
				iTween.MoveTo(this.hudPanel, iTween.Hash(new object[]
				{
					"x",
					this.frontX,
					"y",
					this.hudPanel.transform.localPosition.y,
					"z",
					this.hudPanel.transform.localPosition.z,
					"time",
					1,
					"islocal",
					true
				}));
				canMoveForward = false;
				// Flips the sign of the background depth to swap its layering with the move.
				ExpandedBackground.depth = ExpandedBackground.depth * -1;
			}
		}
	}

	public virtual void UpdateReference()
	{
		backX = hudPanel.transform.localPosition.x;
		frontX = backX - 90;
	}

	public virtual void MoveComplete()
	{
		canMove = true;
	}

	public virtual void MoveHudPanel()
	{
		if (canMove)
		{
			canMove = false;
			Invoke("MoveComplete", 1f);
			if (canMoveForward)
			{
				iTween.MoveTo(this.hudPanel, iTween.Hash(new object[]
				{
					"x",
					this.frontX,
					"y",
					this.hudPanel.transform.localPosition.y,
					"z",
					this.hudPanel.transform.localPosition.z,
					"time",
					1,
					"islocal",
					true
				}));
				canMoveForward = false;
			}
			else
			{
				iTween.MoveTo(this.hudPanel, iTween.Hash(new object[]
				{
					"x",
					this.backX,
					"y",
					this.hudPanel.transform.localPosition.y,
					"z",
					this.hudPanel.transform.localPosition.z,
					"time",
					1,
					"islocal",
					true
				}));
				canMoveForward = true;
				// Closing restarts the 10 second period, so the drawer waits a full interval
				// before opening again.
				CancelInvoke("OpenSideDrawer");
				InvokeRepeating("OpenSideDrawer", 10f, 10f);
			}
			ExpandedBackground.depth = ExpandedBackground.depth * -1;
		}
	}

	public virtual void DefaultHudPanel()
	{
		if (canMove)
		{
			canMove = false;
			Invoke("MoveComplete", 1f);
			// Acts only when the drawer is open; a closed drawer is left alone.
			if (!canMoveForward)
			{
				iTween.MoveTo(this.hudPanel, iTween.Hash(new object[]
				{
					"x",
					this.backX,
					"y",
					this.hudPanel.transform.localPosition.y,
					"z",
					this.hudPanel.transform.localPosition.z,
					"time",
					1,
					"islocal",
					true
				}));
				canMoveForward = true;
				ExpandedBackground.depth = ExpandedBackground.depth * -1;
			}
		}
	}
}
