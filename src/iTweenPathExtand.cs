using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path for targets: nodes relative to this object, a speed for each node and a random range
/// that moves each node a little every time the path is taken.
/// </summary>
public class iTweenPathExtand : MonoBehaviour
{
	public List<Vector3> nodes = new List<Vector3>();
	public float[] nodeSpeed;
	public Vector3 randomRange;
	public bool isClosedPath;

	/// <summary>
	/// The nodes in world space, each moved by a random offset within randomRange.
	/// </summary>
	public Vector3[] getPathRandomMove()
	{
		Vector3[] path = new Vector3[nodes.Count];
		for (int i = 0; i < path.Length; ++i) {
			path[i] = transform.position + nodes[i] + new Vector3(
				Random.Range(-randomRange.x, randomRange.x),
				Random.Range(-randomRange.y, randomRange.y),
				Random.Range(-randomRange.z, randomRange.z));
		}
		// A closed path ends where it starts.
		if (isClosedPath && path.Length > 0) path[path.Length - 1] = path[0];
		return path;
	}

	public float[] getMySpeed()
	{
		return nodeSpeed;
	}

	/// <summary>
	/// The point at percent (0..1) of the path's length, relative to this object.
	/// </summary>
	public Vector3 pointOnPathInLocal(Vector3[] path, float percent)
	{
		float total = 0;
		for (int i = 1; i < path.Length; ++i) total += Vector3.Distance(path[i - 1], path[i]);
		float left = Mathf.Clamp01(percent) * total;
		for (int i = 1; i < path.Length; ++i) {
			float len = Vector3.Distance(path[i - 1], path[i]);
			if (left <= len && len > 0) return Vector3.Lerp(path[i - 1], path[i], left / len) - transform.position;
			left -= len;
		}
		return path[path.Length - 1] - transform.position;
	}
}
