/*
 * Registers the inspector-assigned TargetSets in a static dictionary keyed by targetSetID; Start
 * skips empty IDs and a later duplicate ID replaces the earlier entry. Because the dictionary is
 * static, every container shares it, and lookups before any Start find nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetSetContainer : MonoBehaviour
{
	public TargetSet[] targetSet;

	public static Dictionary<string, TargetSet> targetSetDictionary = new Dictionary<string, TargetSet>();

	private void Start()
	{
		for (int i = 0; i < this.targetSet.Length; i++)
		{
			if (!string.IsNullOrEmpty(this.targetSet[i].targetSetID))
			{
				TargetSetContainer.targetSetDictionary[this.targetSet[i].targetSetID] = this.targetSet[i];
			}
		}
	}

	public static TargetSet getTatgetSet(string tID)
	{
		if (TargetSetContainer.targetSetDictionary.ContainsKey(tID))
		{
			return TargetSetContainer.targetSetDictionary[tID];
		}
		return null;
	}

	public static List<TargetSet> getTargetSetList(string tStr, string optString = null)
	{
		List<TargetSet> retList = new List<TargetSet>();
		string codeString = DCUtility.parseMarkupStringToCodeString(tStr);
		string[] codeStringList = DCUtility.parseCodeStringToCodeList(codeString);
		for (int i = 0; i < codeStringList.Length; i++)
		{
			TargetSet targetSet;
			// The suffixed ID is tried first. For example, "a" with optString "_hard" looks up
			// "a_hard" and falls back to "a". IDs that match nothing are skipped.
			if (optString != null)
			{
				targetSet = TargetSetContainer.getTatgetSet(codeStringList[i] + optString);
				if (targetSet == null)
				{
					targetSet = TargetSetContainer.getTatgetSet(codeStringList[i]);
				}
			}
			else
			{
				targetSet = TargetSetContainer.getTatgetSet(codeStringList[i]);
			}
			if (targetSet != null)
			{
				retList.Add(targetSet);
			}
		}
		// Returns null rather than an empty list when no ID resolves.
		if (retList.Count == 0)
		{
			return null;
		}
		return retList;
	}
}
