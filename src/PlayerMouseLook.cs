/*
 * Turns mouse motion into a pitch and yaw for this object and a yaw-only rotation for the object
 * tagged "Player", smoothing toward the target angles each frame while looking is enabled.
 * ChangeCameraRotation snaps the view to a given yaw with zero pitch and restarts the smoothing
 * from rest.
 */
using UnityEngine;

public class PlayerMouseLook : MonoBehaviour
{
    public float lookSensitivity;
    public float xRotation;
    public float yRotation;

    public float currentXRotation;
    public float currentYRotation;

    public float xRotationV;
    public float yRotationV;

    float lookSmoothDamp;

    GameObject player;

    bool CanLook = true;
    public bool movementOnStart;

    void Awake()
    {
        if(movementOnStart == true)
        {
            EnableLook();
        }
        else
        {
            DisableLook();
        }
    }

    void Start()
    {
        // A sensitivity left at zero would freeze the view, so it falls back to 3.
        if(lookSensitivity == 0)
        {
            lookSensitivity = 3f;
        }
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        if(CanLook == true)
        {
            // Moving the mouse up gives a positive Mouse Y, which lowers xRotation, and a negative
            // X angle in Unity pitches the view upward.
            xRotation -= Input.GetAxis("Mouse Y") * lookSensitivity;
            yRotation += Input.GetAxis("Mouse X") * lookSensitivity;

            currentXRotation = Mathf.SmoothDamp(currentXRotation, xRotation, ref xRotationV, lookSmoothDamp);
            currentYRotation = Mathf.SmoothDamp(currentYRotation, yRotation, ref yRotationV, lookSmoothDamp);

            xRotation = Mathf.Clamp(xRotation, -80f, 80f);

            transform.rotation = Quaternion.Euler(currentXRotation, currentYRotation, 0);
            // Only the yaw goes to the player object, so it turns left and right but never tilts.
            player.transform.rotation = Quaternion.Euler(0f, currentYRotation, 0);
            transform.eulerAngles = new Vector3(xRotation, yRotation, 0);
        }
    }

    void DisableLook()
    {
        CanLook = false;
    }

    void EnableLook()
    {
        CanLook = true;
    }

    void ChangeCameraRotation(float newRotation)
    {
        CanLook = false;

        yRotation = newRotation;
        xRotation = 0f;

        currentYRotation = newRotation;
        currentXRotation = 0f;

        // Zeroing both velocities stops SmoothDamp from carrying speed from the previous view into
        // the new one.
        yRotationV = 0f;
        xRotationV = 0f;

        currentYRotation = Mathf.SmoothDamp(currentYRotation, yRotation, ref yRotationV, lookSmoothDamp);

        transform.rotation = Quaternion.Euler(currentXRotation, currentYRotation, 0);
        transform.eulerAngles = new Vector3(xRotation, yRotation, 0);

        CanLook = true;
    }
}
