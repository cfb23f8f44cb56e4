using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gives the UI panels of a group their own depths, so panels of one group stack in the order they
/// were allocated.
/// </summary>
public class DCPanelDepthSelect
{
	private static DCPanelDepthSelect instance;
	private Dictionary<int, int> nextDepth = new Dictionary<int, int>();

	public static DCPanelDepthSelect Instance {
		get {
			if (instance == null) instance = new DCPanelDepthSelect();
			return instance;
		}
	}

	public void allocPanel(int group, UIPanel panel)
	{
		int depth;
		if (!nextDepth.TryGetValue(group, out depth)) depth = group * 100;
		panel.depth = depth;
		nextDepth[group] = depth + 1 < (group + 1) * 100 ? depth + 1 : group * 100;
	}
}
