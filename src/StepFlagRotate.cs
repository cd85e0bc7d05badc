using UnityEngine;

public class StepFlagRotate : MonoBehaviour {

    int factor = 70;

    void Update()
    {
        transform.Rotate(Vector3.forward, factor*Time.deltaTime);
    } 
}
