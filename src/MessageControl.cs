using UnityEngine;
using DCHandler;

/// <summary>
/// Message control.
/// </summary>
public class MessageControl : DCAnimSimpleObject
{
	/// <summary>
	/// The msg label.
	/// </summary>
	public UILabel msgLabel;

	/// <summary>
	/// The start tween.
	/// </summary>
	public UITweener[] startTween;

	/// <summary>
	/// Sets the label.
	/// </summary>
	/// <param name="str">String.</param>
	public void setLabel(string str)
	{
		msgLabel.text = str;
	}

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		base.startup();
		// Tweens are rewound before they play so the entry animation repeats every time the
		// message is shown.
		foreach(UITweener ut in startTween)
		{
			ut.ResetToBeginning();
			ut.PlayForward();
		}
	}
}
