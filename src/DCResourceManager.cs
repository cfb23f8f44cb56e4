/*
 * Loads a GameObject from Resources by path, null when none matches.
 */
using UnityEngine;

public static class DCResourceManager
{
	public static GameObject getObject(string path)
	{
		return Resources.Load(path, typeof(GameObject)) as GameObject;
	}
}
