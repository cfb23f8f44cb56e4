using UnityEngine;

/// <summary>
/// Practice result control.
/// </summary>
public class PracticeResultControl : DCAnimSimpleObject
{
	/// <summary>
	/// The rank label.
	/// </summary>
	public UILabel rankLabel;

	/// <summary>
	/// The score label.
	/// </summary>
	public UILabel scoreLabel;

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{		
		display();
		
		base.startup ();
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	public override void quit ()
	{
		base.quit ();
	}

	/// <summary>
	/// Display this instance.
	/// </summary>
	private void display()
	{
		GameData gd = GameControl.Instance.gameData;
		UserData ud = GameControl.Instance.getUserData();

		int score = ud.LastScore;
		// Rank is taken from this game's score alone.
		int rank = gd.getRank(score);
		
		switch(rank)
		{
		case 1:
			rankLabel.text = "1ST";
			break;
		case 2:
			rankLabel.text = "2ND";
			break;
		case 3:
			rankLabel.text = "3RD";
			break;
		default:
			// Every rank above 3 uses "th", including 21, 22 and 23.
			rankLabel.text = string.Format("{0}th",rank);
			break;
		}

		scoreLabel.text = string.Format("[ffdd55]{0}[-]",score);
	}

	/// <summary>
	/// EXITボタンを押したら
	/// </summary>
	public void buttonAct_exitGame()
	{
		DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact += nextPrev;
		DCObjectProvider.Instance.startupObject(DCObjectType.loading);
	}
	
	/// <summary>
	/// Nexts the prev.
	/// </summary>
	public void nextPrev()
	{
		DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact -= nextPrev;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		GameControl.Instance.nextStep(DCGameStep.selectTournament);
		quit();
	}
}
