// Stand-in for NGUI: the widget, button, slider, tweener, root and panel members the game's scripts use.
using System;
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
	float current = 1f;
	// The inspector's On Value Change, wired by the scene.
	public Action onChange;

	// A change of value notifies onChange.
	public float value
	{
		get { return current; }
		set
		{
			if (current == value) return;
			current = value;
			if (onChange != null) onChange();
		}
	}
}

// Tweens carry no timing here: nothing moves.
public abstract class UITweener : MonoBehaviour
{
	public void ResetToBeginning() {}

	public void PlayForward() { enabled = true; }
}

// A tween with no art of its own: the placeholder a scene puts in a UITweener field.
public class BlankTween : UITweener {}

public class UIRoot : MonoBehaviour {}

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public static class NGUIText
{
	public enum Alignment { Left, Center, Right }
}
