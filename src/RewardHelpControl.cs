using UnityEngine;

/// <summary>
/// Help popup that closes itself on the close button.
/// </summary>
public class RewardHelpControl : DCAnimSimpleObject {

	public void buttonAct_close()
	{	// call from ngui
		quit();
	}
}
