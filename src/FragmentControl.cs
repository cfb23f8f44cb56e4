using UnityEngine;

/// <summary>
/// Shards of a broken bottle, drawn with the bullseye material after a bullseye hit.
/// </summary>
public class FragmentControl : SpritePieceControl
{
	public Material normalMaterial;
	public Material bullsEyeMaterial;

	private void setMaterial(Material mat)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.sharedMaterial = mat;
		}
	}

	public void matToBullsEye()
	{
		setMaterial(bullsEyeMaterial);
	}

	public void matToNormal()
	{
		setMaterial(normalMaterial);
	}
}
