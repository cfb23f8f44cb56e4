using UnityEngine;

/// <summary>
/// Game stat control.
/// </summary>
public class GameStatControl : DCAnimSimpleObject
{

	/// <summary>
	/// The medal sprite.
	/// </summary>
	public UISprite[] medalSprite;

	/// <summary>
	/// The contents object.
	/// </summary>
	public GameObject[] contentsObject;

	/// <summary>
	/// The lock object.
	/// </summary>
	public GameObject[] lockObject;

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		// The flag is set while the screen is open and quit clears it.
		AppControl.Instance.stateFlag = "statistic";

		updateLockIcon();
		
		base.startup ();
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	public override void quit ()
	{
		AppControl.Instance.stateFlag = string.Empty;
		base.quit ();
	}

	/// <summary>
	/// Updates the lock icon.
	/// </summary>
	public void updateLockIcon()
	{
		for(int i = 0; i < medalSprite.Length; i++)
		{
			// Checkpoint data is looked up by the medal index, so medals, locks and contents must
			// follow tournament order.
			if(GameControl.Instance.userData.getCheckpointData(i).isLocked)
			{ // locked

				medalSprite[i].color = new Color(0.5f,0.5f,0.5f,1);

				lockObject[i].SetActive(true);
				contentsObject[i].SetActive(false);
			}
			else
			{ // unlocked

				medalSprite[i].color = Color.white;

				lockObject[i].SetActive(false);
				contentsObject[i].SetActive(true);
				
				updateContents(contentsObject[i],
				               GameControl.Instance.userData.getCheckpointData(i));
			}
		}
	}

	/// <summary>
	/// Updates the contents.
	/// </summary>
	/// <param name="contentsObject">Contents object.</param>
	/// <param name="cp">Cp.</param>
	public void updateContents(GameObject contentsObject,CheckPointData cp)
	{
		// These child names must match the prefab exactly; a missing child fails here.
		UILabel labelSeasonNum = contentsObject.transform.FindChild("Label-season").GetComponent<UILabel>();
		UILabel labelScore = contentsObject.transform.FindChild("Label-score").GetComponent<UILabel>();
		UILabel labelWin = contentsObject.transform.FindChild("Label-win").GetComponent<UILabel>();

		// The season count is shown out of 100, the cap set at season end.
		labelSeasonNum.text = string.Format("{1} : [ffee55]{0}[-] / 100",cp.SeasonNum,Localization.Get("season"));
		labelScore.text = string.Format("{1} : [ffee55]{0}[-]",cp.Score,Localization.Get("cumulative"));
		labelWin.text = string.Format("[fff088]1st : {0}[-]  [eeeeff]2nd : {1}[-]  [ff8055]3rd : {2}[-]",cp.goldCount,cp.silverCount,cp.bronzeCount);
	}
	
	/// <summary>
	/// いったトルに戻るボタン
	/// </summary>
	public void buttonAct_back()
	{
		// The background is started with false before the title menu so the title has its scene
		// again.
		DCObjectProvider.Instance.startupObject(DCObjectType.background,false);
		DCObjectProvider.Instance.startupObject(DCObjectType.titleMenu);

		quit();
	}
}
