using UnityEngine;

/// <summary>
/// The bullet sprites of one jacket size.
/// </summary>
[System.Serializable]
public class BulletObject
{
	public GameObject[] bullets;
}
