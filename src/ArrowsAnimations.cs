/*
 * Keeps listening for ShowArrows and HideArrows to switch the panel on or off, and on every frame
 * bobs the arrows and blends the text colour on one shared timer.
 */
using UnityEngine;

[System.Serializable]
public class ArrowsAnimations : MonoBehaviour
{
	public GameObject arrows;
	public UISprite text;
	public GameObject panel;
	public Color colorStart;
	public Color colorEnd;
	
	public virtual void Start ()
    {
		NotificationCenter.DefaultCenter().AddObserver( this, "ShowArrows" );
		NotificationCenter.DefaultCenter().AddObserver( this, "HideArrows" );
	}
	
	public virtual void ShowArrows ()
    {
		panel.active = true;
	}
	
	public virtual void HideArrows ()
    {
		panel.active = false;
	}
	
	public virtual void Update ()
    {
		// PingPong(t, 1) climbs from 0 to 1 over one second and falls back, so t=1.5 gives 0.5:
		// arrows at y=0 and the colour halfway.
		float timeGoes = Mathf.PingPong(Time.time, 1);
		arrows.transform.localPosition = Vector3.Lerp(new Vector3(0, 10, 0), new Vector3(0, -10, 0), timeGoes);
		text.color = Color.Lerp(colorStart, colorEnd, timeGoes);
	}
}
