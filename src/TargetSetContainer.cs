using System.Collections.Generic;
using UnityEngine;

public class TargetSetContainer : MonoBehaviour
{
	public TargetSet[] targetSet;

	/// <summary>
	/// This dictionary is static and shared across instances, so a repeated ID overwrites the
	/// earlier set. It is filled in Start and is empty before then.
	/// </summary>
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
		List<TargetSet> list = new List<TargetSet>();
		string tString = DCUtility.parseMarkupStringToCodeString(tStr);
		string[] array = DCUtility.parseCodeStringToCodeList(tString);
		for (int i = 0; i < array.Length; i++)
		{
			TargetSet tatgetSet;
			if (optString != null)
			{
				// An ID with the optional suffix is tried first, and the plain ID is the fallback.
				tatgetSet = TargetSetContainer.getTatgetSet(array[i] + optString);
				if (tatgetSet == null)
				{
					tatgetSet = TargetSetContainer.getTatgetSet(array[i]);
				}
			}
			else
			{
				tatgetSet = TargetSetContainer.getTatgetSet(array[i]);
			}
			if (tatgetSet != null)
			{
				list.Add(tatgetSet);
			}
		}
		// When no ID resolves, the result is null rather than an empty list.
		if (list.Count == 0)
		{
			return null;
		}
		return list;
	}
}
