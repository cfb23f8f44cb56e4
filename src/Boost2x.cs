using UnityEngine;

/// <summary>
/// Score boost control.
/// </summary>
public class Boost2x : DCAnimSimpleObject
{

	
	/// <summary>
	/// The timer.
	/// </summary>
	private float timer;

	/// <summary>
	/// The boost gauge.
	/// </summary>
	public UISprite boostGauge;

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		// The multiplier stays at 2 until quit resets it, so every path that ends the boost has to
		// pass through quit.
		GameControl.Instance.gameData.ScoreMultiply = 2;

		base.startup();
		boostGauge.fillAmount = 1;
		timer = 10;
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	public override void quit ()
	{
		GameControl.Instance.gameData.ScoreMultiply = 1;
		
		base.quit();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!isStarted) return;
		
		timer -= Time.smoothDeltaTime;
		// The gauge runs from 1 to 0 across ten seconds, e.g. 4 seconds left gives a fill of 0.4.
		boostGauge.fillAmount = timer/10;
		if(timer <= 0)
		{
			quit();
		}
	}
}
