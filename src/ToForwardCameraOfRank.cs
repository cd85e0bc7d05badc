/*
 * Hides this object's renderer when it starts; Update returns early while the race is
 * initialising.
 */
using UnityEngine;

public class ToForwardCameraOfRank : MonoBehaviour 
{
	private Vector3 vtForward;
	private Quaternion wantQuaternion;
	private Vector3 angleOri;

	void Start()
	{
		GetComponent<Renderer>().renderer.enabled = false;
	}

	void Update()
	{
		if (GameLogic.m_euRaceState == EuRaceState.init)
		{
			return;
		}
	}
}//
