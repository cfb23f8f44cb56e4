/*
 * Shows the end-of-round result card. On startup it ranks the player's last score and picks a pass
 * or fail mark against the round's clear line. At the animation's impact frame it counts the
 * displayed rank from the participant count down to the final rank. Taps are ignored until the
 * animation ends. A tap then starts the shared loading object with one of three handlers on its
 * OnActionImpact. That handler detaches itself, closes loading, advances GameControl to the
 * practice result, stage result or eliminated step, and quits this card.
 */
using UnityEngine;

public class InstantRoundResultControl : DCAnimSimpleObject {

	public GameObject[] passMarkObject;
	public UILabel rankLabel;
	private int rank;
	/// <summary>
	/// Set to true only by actionEndAction, so taps before the intro animation finishes do nothing.
	/// </summary>
	private bool tabEnable;

	private GameData gd;
	private UserData ud;
	private RewardData rd;
	private CheckPointData cpd;

	// Use this for initialization
	public override void startup () {
		base.startup();

		tabEnable = false;

		DCAnimation.removeAnimation(this.gameObject);
		DCUtility.soundPop(this.gameObject, "result");

		gd = GameControl.Instance.gameData;
		ud = GameControl.Instance.userData;
		rd = GameControl.Instance.rewardData;
		cpd = GameControl.Instance.getCheckPointData();

		rank = gd.getRank(ud.LastScore);

		if(rank <= rd.roundClearLine[cpd.RoundsNum])
		{
			if(GameControl.Instance.tournamentType == 4)
			{
				DCObject.tabSelect(passMarkObject, 2);
			}else{
				DCObject.tabSelect(passMarkObject, 0);
			}
		}
		else
		{
			if(GameControl.Instance.tournamentType == 4)
			{
				DCObject.tabSelect(passMarkObject, 3);
			}else{
				DCObject.tabSelect(passMarkObject, 1);
			}
		}
	}


	public override void actionImpactAction ()
	{	// call from edit animation action impact frame
		base.actionImpactAction ();

		// Counts from the round's participant count to the player's rank, passing stepRank for
		// intermediate values and finalRank for the end.
		DCAnimation.addCountAnim(this.gameObject, rd.roundParticipant[cpd.RoundsNum], rank, 20, 0.5f, stepRank, finalRank);

	}

	public override void actionEndAction ()
	{	// call from modify animation
		tabEnable = true;
	}

	public void stepRank(int rankNum)
	{
		// The rank is wrapped in NGUI color markup, so only it shows yellow before the participant
		// total.
		this.rankLabel.text = string.Format("[ffee55]{0}[-]/{1}",
		                                    DCUtility.getNumberSeqString(rankNum, true),
		                                    rd.roundParticipant[cpd.RoundsNum]);
	}
	
	public void finalRank()
	{
		this.rankLabel.text = string.Format("[ffee55]{0}[-]/{1}",
		                                    DCUtility.getNumberSeqString(rank, true),
		                                rd.roundParticipant[cpd.RoundsNum]);
	}

	public void buttonAct_tapScreen()
	{	// call from ngui
		if(!tabEnable) return;

		// Type 4 always goes to the practice result whatever the rank; other types reuse the
		// clear-line test from startup.
		if(GameControl.Instance.tournamentType == 4)
		{
			DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
			loading.OnActionImpact += nextPracticeResult;
			DCObjectProvider.Instance.startupObject(DCObjectType.loading);
		}else{
			if(rank <= rd.roundClearLine[cpd.RoundsNum])
			{
				DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
				loading.OnActionImpact += nextStageResult;
				DCObjectProvider.Instance.startupObject(DCObjectType.loading);
			}
			else
			{
				DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
				loading.OnActionImpact += nextEliminated;
				DCObjectProvider.Instance.startupObject(DCObjectType.loading);
			}
		}
	}

	public void nextPracticeResult()
	{
		DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		// Each handler unsubscribes itself before closing the shared loading object, so a later
		// use of that object does not fire this card's handler again.
		loading.OnActionImpact -= nextPracticeResult;
		
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		
		GameControl.Instance.nextStep(DCGameStep.practiceResult);
		quit();
	}

	public void nextStageResult()
	{
		DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact -= nextStageResult;

		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		GameControl.Instance.nextStep(DCGameStep.stageResult);
		quit();
	}

	public void nextEliminated()
	{
		DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact -= nextEliminated;
		
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		
		GameControl.Instance.nextStep(DCGameStep.eliminated);
		quit();
	}

}
