// Stand-in for NGUI: the widget, button, slider, tweener, root and panel members the game's scripts use.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	// Sizes come from the art, which is not here: nothing to resize.
	public void MakePixelPerfect() {}
}

public class UILabel : UIWidget
{
	public string text = "";
	public NGUIText.Alignment alignment = NGUIText.Alignment.Left;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

// Tweens carry no timing here: playing forward jumps to the end state.
public abstract class UITweener : MonoBehaviour
{
	public float tweenFactor;

	public void ResetToBeginning() { tweenFactor = 0f; }

	public void PlayForward()
	{
		enabled = true;
		tweenFactor = 1f;
	}
}

public class UIRoot : MonoBehaviour {}

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public static class NGUIText
{
	public enum Alignment { Left, Center, Right }
}
