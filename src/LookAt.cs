using UnityEngine;

public class LookAt : MonoBehaviour
{
    // Object to stare at.
    public Transform target;

    // Speed at which the object stares.
    public float Damping = 10.0f;

    void Update()
    {
        // If target shares this position, the look direction is zero and gives no usable rotation.
        Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);

        // At 60 fps with Damping 10, the factor is about 0.17 of the remaining angle per frame.
        // Above 1 it is clamped.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
    }
}
