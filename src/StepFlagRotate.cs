/*
 * Spins the object about its forward axis at 70 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class StepFlagRotate : MonoBehaviour {

    int degreesPerSecond = 70;

    void Update()
    {
        transform.Rotate(Vector3.forward, degreesPerSecond*Time.deltaTime);
    } 
}
