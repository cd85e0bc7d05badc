/*
 * When attached to a particle system, destroys each GameObject its particles collide with, after
 * logging its name.
 */
using UnityEngine;

public class DestroyLeaves : MonoBehaviour
{
	void OnParticleCollision(GameObject other)
	{
		Debug.Log(other.gameObject.name);
		Destroy(other);
	}
}
