/*
 * Logs each collision and moves hitPoint to its first contact point, also logging that contact
 * normal's angle from world forward.
 */
using UnityEngine;

public class CollisionTest : MonoBehaviour
{
	public Transform hitPoint;

	private void OnCollisionEnter(Collision collision)
	{
		Debug.Log("collision : " + collision.gameObject.name);
		this.hitPoint.position = collision.contacts[0].point;
		Debug.Log("ang : " + Vector3.Angle(Vector3.forward, collision.contacts[0].normal));
	}
}
