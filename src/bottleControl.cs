/*
 * Represents a breakable bottle target. breakDown passes the hit to the current arrow. targetDown
 * pops the fragment and a combo message, keeps that message's MessageControl in mc (which
 * BullsEyeControl writes to), and adds the break score. Fragments are coloured by whether
 * isHitBulleye was set. startup clears the bulls-eye state and shows the stand that matches the
 * tournament type.
 */
using UnityEngine;

public class bottleControl : TargetControl
{
	public Transform fragmentObject;
	public DCObjectType fragType;
	public Transform sideLimit;
	public Transform hitPointPosition;
	public Vector3 offsetExplo;
	public GameObject grazingAnimAnchor;

	public MessageControl mc;
	public bool isHitBulleye = false;
	public int breakCount;
	public BullsEyeControl bullsEyeControl;

	public GameObject standObject;
	public GameObject standObject2;
	
	public override void breakDown()
	{
		ArrowControl ac = GameControl.Instance.currentArrow;
		// With no current arrow the break is ignored.
		if (ac == null) return;
		ac.externArrowHit(this);
	}

	public override void targetDown(bool isClearDown)
	{		
		GameObject fragment = DCUtility.effectPop(fragType, transform.position);
		GameControl.Instance.gameData.ComboCounter++;
		GameObject comboMessage = DCUtility.effectPop(DCObjectType.comboMessage, transform.position + new Vector3(0f, 5f, 0f));
		mc = comboMessage.GetComponent<MessageControl>();
		if (isHitBulleye)
		{			
			fragment.GetComponent<FragmentControl>().matToBullsEye();
			// Same combo cap as BullsEyeControl: at most 6, then times 10.
			int BullsEyeCombo = GameControl.Instance.gameData.BullsEyeComobo;
			BullsEyeCombo = (BullsEyeCombo > 6) ? 6 : BullsEyeCombo;
			BullsEyeCombo *= 10;
			// Example with combo 3, ScoreMultiply 1 and breakCount 2: the label reads "+35x2", 35
			// is added here, and the general line below adds 10 more.
			if (breakCount > 1)
			{
				mc.setLabel(string.Format("+{0}x{1}", ((BullsEyeCombo+5)*GameControl.Instance.gameData.ScoreMultiply), ((breakCount<=3)?breakCount:3)));
				// Adds the bulls-eye bonus once for each break beyond the first.
				GameControl.Instance.userData.LastScore += (BullsEyeCombo+5) * (breakCount-1) * GameControl.Instance.gameData.ScoreMultiply;
			}
			else
			{
				mc.setLabel(string.Format("+{0}", ((BullsEyeCombo+5)*GameControl.Instance.gameData.ScoreMultiply)));
			}		
		}
		else
		{
			fragment.GetComponent<FragmentControl>().matToNormal();
			if (breakCount > 1)
			{
				mc.setLabel(string.Format("+{0}x{1}", (5*GameControl.Instance.gameData.ScoreMultiply), ((breakCount<=3)?breakCount:3)));
			}
			else
			{
				mc.setLabel(string.Format("+{0}", (5*GameControl.Instance.gameData.ScoreMultiply)));
			}					
		}
		// Applies in both branches with breakCount capped at 3: breakCount 5 and ScoreMultiply 2
		// add 5×3×2 = 30.
		GameControl.Instance.userData.LastScore += 5 * ((breakCount<=3)?breakCount:3) * GameControl.Instance.gameData.ScoreMultiply;
		base.targetDown(isClearDown);
	}

	public override void startup()
	{
		// Clearing mc makes BullsEyeControl skip its label until this bottle's next targetDown
		// creates a new message.
		isHitBulleye = false;
		mc = null;
		
		// episode00 shows standObject, firstIsland shows standObject2, and any other type shows
		// neither; the null checks allow prefabs without these stands.
		switch (GameControl.Instance.tournamentType) {
			case (int)DCGameConstant.GameType.episode00:
				if (standObject != null) standObject.SetActive(true);
				if (standObject2 != null) standObject2.SetActive(false);
				break;
			case (int)DCGameConstant.GameType.firstIsland:
				if (standObject != null) standObject.SetActive(false);
				if (standObject2 != null) standObject2.SetActive(true);
				break;
			default:
				if (standObject != null) standObject.SetActive(false);
				if (standObject2 != null) standObject2.SetActive(false);
				break;
		}
		
		// Returns the grazing animation anchor to zero rotation before the base startup runs.
		grazingAnimAnchor.transform.localEulerAngles = Vector3.zero;
	
		base.startup();		
	}
	
}
