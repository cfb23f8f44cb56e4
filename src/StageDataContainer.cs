/*
 * Collects StageData entries from every container in the scene into one static list and answers
 * per-stage queries against it. Each container adds its inspector list on Awake and removes it on
 * OnDestroy, so the static list holds the entries of the containers currently alive. The
 * single-value getters pick the highest-priority entry whose stageRange contains the stage and
 * whose matching use flag is set. getTargetSetMarkupString instead merges the targetSetString of
 * every matching entry into one comma-joined string.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageDataContainer : MonoBehaviour {

	public List<StageData> stageData;
	public static List<StageData> stageDataList = new List<StageData>(); 

	void Awake() {
		foreach ( StageData sd in stageData ) {
			stageDataList.Add( sd );
		}
	}

	// The entries leave the static list with their container, so a reloaded scene adds them once.
	void OnDestroy() {
		foreach ( StageData sd in stageData ) {
			stageDataList.Remove( sd );
		}
	}
	
	public static Color getBGColor( int stageNum ) {
		StageData retStageData = null;
		foreach ( StageData sd in stageDataList ) {
			if ( DCUtility.isRangeIn( sd.stageRange, stageNum ) && sd.useBGData ) {
				// Using <= lets a later entry in the list win a priority tie, so list order
				// decides between equal priorities.
				if ( (retStageData == null)||( retStageData.priority <= sd.priority ) ) retStageData = sd;
			}
		}
		
		if ( retStageData == null ) {
			return new Color(1,1,1,1);
		}

		return retStageData.colData;
	}

	public static string getBGData( int stageNum ) {
		StageData retStageData = null;
		foreach ( StageData sd in stageDataList ) {
			if ( DCUtility.isRangeIn( sd.stageRange, stageNum ) && sd.useBGData ) {
				if ( (retStageData == null)||( retStageData.priority <= sd.priority ) ) retStageData = sd;
			}
		}
		
		if ( retStageData == null ) {
			return null;
		}
		
		return retStageData.bgData;
	}
	
	public static string getStageGoal( int stageNum ) {
		StageData retStageData = null;
		foreach ( StageData sd in stageDataList ) {
			if ( DCUtility.isRangeIn( sd.stageRange, stageNum ) && sd.useGoalData ) {
				if ( (retStageData == null)||( retStageData.priority <= sd.priority ) ) retStageData = sd;
			}
		}
		
		if ( retStageData == null ) {
			return null;
		}
		
		return retStageData.stageGoal;
	}
	
	public static string getStageBallNumber( int stageNum ) {
		StageData retStageData = null;
		foreach ( StageData sd in stageDataList ) {
			if ( DCUtility.isRangeIn( sd.stageRange, stageNum ) && sd.useBallNumber ) {
				if ( (retStageData == null)||( retStageData.priority <= sd.priority ) ) retStageData = sd;
			}
		}
		
		if ( retStageData == null ) {
			return null;
		}
		
		return retStageData.stageBallNumber;
	}
	
	public static string getTargetSetMarkupString( int stageNum, string tag = null ) {
		string retSetStr = string.Empty;
		
		bool isProcessedOnlyType  = false;
		foreach ( StageData sd in stageDataList ) {
			if ( (tag != null) && ( tag != sd.tag ) ) {
				continue;
			}
	
			if ( DCUtility.isRangeIn( sd.stageRange, stageNum ) ) {
				switch ( sd.tControl ) {
					case StageDataControl.addData:
						// Each addData entry is appended with a leading comma, so addData entries
						// "a" then "b" give ",a,b"; once an only entry has run, later addData
						// entries are ignored.
						if ( isProcessedOnlyType == false ) retSetStr += "," + sd.targetSetString;
						break;
					case StageDataControl.only:
						// An only entry replaces whatever was gathered so far, including earlier
						// addData text.
						retSetStr = sd.targetSetString;
						isProcessedOnlyType = true;
						break;
				}
			}
		}
		
		if(string.IsNullOrEmpty( retSetStr ))  {
			return null;
		}
		
		
		// Subtract entries are applied only when no only entry matched, and only after all
		// additions, so their position in the list does not matter.
		if ( isProcessedOnlyType == false ) {
			foreach ( StageData sd in stageDataList ) {
				if ( (tag != null) && ( tag != sd.tag ) ) {
					continue;
				}

				if ( DCUtility.isRangeIn( sd.stageRange, stageNum ) ) {
					switch ( sd.tControl ) {
						case StageDataControl.subtractData:
							retSetStr = DCUtility.removeCodeFromString( retSetStr, sd.targetSetString );
							break;
					}
				}
			}
		}
		return retSetStr;
	}
}
