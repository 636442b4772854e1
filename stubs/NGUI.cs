// Stand-in for the NGUI widget library: components that hold the values the scripts set. A click
// is NGUI sending "OnClick" to the clicked object; a checkbox flips on its click, and a button
// message sends its function name to its target, as in NGUI.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
}

public class UIImageButton : MonoBehaviour
{
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;

	void OnClick()
	{
		isChecked = !isChecked;
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName);
	}
}
