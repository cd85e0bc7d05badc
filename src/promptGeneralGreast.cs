/*
 * Hides its object tree about one second after activation, then resets the timer.
 */
using UnityEngine;

public class promptGeneralGreast : MonoBehaviour
{

	private float fEndTime = 1.0f;

	private void Update ()
	{
		fEndTime -= Time.deltaTime;
		if (fEndTime < 0) 
		{
			fEndTime = 1.0f;
			gameObject.SetActiveRecursively(false);
		}
	}
}
