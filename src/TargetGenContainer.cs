/*
 * Registers every TargetGen that has a non-empty ID into a static dictionary on Start, and
 * resolves markup strings into lists of those gens.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetGenContainer : MonoBehaviour {

	public TargetGen [] targetGen;
	public static Dictionary<string, TargetGen> targetGenDictionary = new Dictionary<string, TargetGen>();
	
	void Start() {
		for ( int i = 0; i < targetGen.Length; ++i ) { 
			if ( string.IsNullOrEmpty( targetGen[i].genID ) == false ) {
				// A later gen with the same ID replaces the earlier one, and entries are never
				// removed from the static dictionary.
				targetGenDictionary[ targetGen[i].genID ] = targetGen[i];
			}
		}
	}
	
	public static TargetGen getTatgetGen( string tID ) {
		if ( targetGenDictionary.ContainsKey( tID ) ) {
			return targetGenDictionary[ tID ];
		}
		
		return null;
	}
	
	public static List<TargetGen> getTargetGenList( string tStr, string optString = null ) {
		List<TargetGen> retList = new List<TargetGen>();

		string codeString = DCUtility.parseMarkupStringToCodeString( tStr );
		string [] codeStringList = DCUtility.parseCodeStringToCodeList( codeString );
		
		for ( int i = 0; i < codeStringList.Length; ++i ) {
			TargetGen targetGen;
			// The suffixed ID is tried first: code "A" with optString "2" looks up "A2" and falls
			// back to "A".
			if ( optString != null ) {
				targetGen = getTatgetGen( codeStringList[i] +""+ optString );
				if ( targetGen == null ) {
					targetGen = getTatgetGen( codeStringList[i] );
				}
			} else {
				targetGen = getTatgetGen( codeStringList[i] );
			}

			if ( targetGen != null ) {
				retList.Add( targetGen );
			}
		}
			
		// No matches gives null, not an empty list.
		if ( retList.Count == 0 ) return null;
		
		return retList;
	}
}
