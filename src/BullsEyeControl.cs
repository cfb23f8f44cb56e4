/*
 * Handles a bulls-eye strike, either from a collision with a "ball"-tagged object or from a direct
 * call to externArrowHit; both paths run the same steps. Each hit raises the shared BullsEyeComobo
 * in gameData and adds a capped bonus to LastScore. It also sets isHitBulleye on the parent
 * bottleControl, which that bottle's targetDown reads to score and colour its break as a
 * bulls-eye.
 */
using UnityEngine;

public class BullsEyeControl : DCObject
{
	public void externArrowHit(ArrowControl ac)
	{
		GameControl.Instance.gameData.Timer = GameControl.Instance.gameData.Timer;
		GameControl.Instance.gameData.BullsEyeComobo++;
		if ((!ac.isBullsEyeHit)&&(GameControl.Instance.gameData.BullsEyeComobo != 0)&&(GameControl.Instance.gameData.BullsEyeComobo%1 == 0))
		{
			ac.isBullsEyeHit = true;
		}
	
		int BullsEyeCombo = GameControl.Instance.gameData.BullsEyeComobo;
		// The bonus grows with the combo but stops at 6: a combo of 2 gives 20, and a combo of 9
		// gives 60, before ScoreMultiply is applied.
		BullsEyeCombo = (BullsEyeCombo > 6) ? 6 : BullsEyeCombo;
		BullsEyeCombo *= 10;
		GameControl.Instance.userData.LastScore += BullsEyeCombo*GameControl.Instance.gameData.ScoreMultiply;
		DCUtility.effectPop(DCObjectType.bullsEyeMessage, transform.position);
		(parentObject as bottleControl).isHitBulleye = true;
		// mc is only set once the bottle's targetDown has popped its combo message, so before that
		// no label is written here.
		if ((parentObject as bottleControl).mc != null)
		{
			(parentObject as bottleControl).mc.setLabel(string.Format("+{0}", (BullsEyeCombo+5).ToString()));
		}
	}

	/// <summary>
	/// Unity calls this on a physics contact; only "ball"-tagged colliders count, and each runs the
	/// same scoring as externArrowHit.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if (collision.collider.gameObject.tag == "ball")
		{
			ArrowControl tempAC = collision.collider.gameObject.GetComponent<ArrowControl>();
			GameControl.Instance.gameData.Timer = GameControl.Instance.gameData.Timer;
			GameControl.Instance.gameData.BullsEyeComobo++;
			if ((!tempAC.isBullsEyeHit)&&(GameControl.Instance.gameData.BullsEyeComobo != 0)&&(GameControl.Instance.gameData.BullsEyeComobo%1 == 0))
			{
				tempAC.isBullsEyeHit = true;
			}
		
			int BullsEyeCombo = GameControl.Instance.gameData.BullsEyeComobo;
			BullsEyeCombo = (BullsEyeCombo > 6) ? 6 : BullsEyeCombo;
			BullsEyeCombo *= 10;
			GameControl.Instance.userData.LastScore += BullsEyeCombo*GameControl.Instance.gameData.ScoreMultiply;
			DCUtility.effectPop(DCObjectType.bullsEyeMessage, transform.position);
			(parentObject as bottleControl).isHitBulleye = true;
			if ((parentObject as bottleControl).mc != null)
			{
				(parentObject as bottleControl).mc.setLabel(string.Format("+{0}", (BullsEyeCombo+5).ToString()));
			}
		}		
	}
}
