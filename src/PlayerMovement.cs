/*
 * Moves a CharacterController with the WASD keys. Each frame while movement is enabled, the held
 * keys become a local direction, which is rotated into world space, given gravity and applied.
 * While any of these keys is held, one of three footstep clips plays at intervals. DisableMovement
 * clears the key state and stops input handling. EnableMovement turns input back on and restores
 * the speeds and footstep interval captured in Start. Awake runs before Start, so with
 * movementOnStart off the component is disabled before those values are captured.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Each flag is set on key down and cleared on key up, so it tracks whether that key is
    /// currently held.
    /// </summary>
    bool CanWalk = false;
    bool CanWalkBack = false;
    bool CanWalkRight = false;
    bool CanWalkLeft = false;

    AudioClip footstepSound1;
    AudioClip footstepSound2;
    AudioClip footstepSound3;
    public AudioClip defaultFootstepSound1;
    public AudioClip defaultFootstepSound2;
    public AudioClip defaultFootstepSound3;

    public GameObject camera1;

    bool AbleToMove = true;
    bool CanPlayFootstepSound = true;

    float gravity = 20.0f;
    /// <summary>
    /// moveDirection persists between frames and is rebuilt only on the ground or on key release,
    /// so in the air the last direction carries on while gravity keeps lowering its y.
    /// </summary>
    Vector3 moveDirection = Vector3.zero;

    float movementSpeed = 2.1f;
    float movementSpeedSideWays = 1.5f;
    public float WaitToPlayFootstepSoundAgain = 0.8f;
    float GravityMovementSpeed = -3f;

    float WalkMovementSpeed;
    float WalkMovementSpeedSideWays;

    public float footstepVolume = 0.08f;
    float defaultFootstepVolume;
    float defaultWaitToPlayFootstepSoundAgain;

    public static int newSet;
    public bool movementOnStart;

    void Awake()
    {
        if (movementOnStart == false)
        {
            DisableMovement();
        }
    }

    void Start()
    {
        WalkMovementSpeed = movementSpeed;
        // Speeds are captured here so EnableMovement can restore them.
        WalkMovementSpeedSideWays = movementSpeedSideWays;

        footstepSound1 = defaultFootstepSound1;
        footstepSound2 = defaultFootstepSound2;
        footstepSound3 = defaultFootstepSound3;
        defaultFootstepVolume = footstepVolume;
        defaultWaitToPlayFootstepSoundAgain = WaitToPlayFootstepSoundAgain;
    }

    void Update()
    {
        CharacterController controller = GetComponent<CharacterController>();

        if(AbleToMove == true)
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                CanWalk = true;
            }
            if (Input.GetKeyUp(KeyCode.W))
            {
                CanWalk = false;
                // Releasing a key cuts horizontal motion and leaves only the downward push. If
                // another key is still held and the controller is grounded, that key's block below
                // rebuilds the direction in the same frame.
                moveDirection = new Vector3(0, GravityMovementSpeed, 0);
                moveDirection = transform.TransformDirection(moveDirection);
            }
            if (CanWalk == true)
            {
                if (controller.isGrounded)
                {
                    // The constant negative y keeps the controller pressed toward the ground while
                    // it walks.
                    moveDirection = new Vector3(0, GravityMovementSpeed, movementSpeed);
                    moveDirection = transform.TransformDirection(moveDirection);
                }
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                CanWalkRight = true;
            }
            if (Input.GetKeyUp(KeyCode.D))
            {
                CanWalkRight = false;
                moveDirection = new Vector3(0, GravityMovementSpeed, 0);
                moveDirection = transform.TransformDirection(moveDirection);
            }
            if (CanWalkRight == true)
            {
                if (controller.isGrounded)
                {
                    moveDirection = new Vector3(movementSpeedSideWays, GravityMovementSpeed, 0);
                    moveDirection = transform.TransformDirection(moveDirection);
                }
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                CanWalkLeft = true;
            }
            if (Input.GetKeyUp(KeyCode.A))
            {
                CanWalkLeft = false;
                moveDirection = new Vector3(0, GravityMovementSpeed, 0);
                moveDirection = transform.TransformDirection(moveDirection);
            }
            if (CanWalkLeft == true)
            {
                if (controller.isGrounded)
                {
                    moveDirection = new Vector3(-movementSpeedSideWays, GravityMovementSpeed, 0);
                    moveDirection = transform.TransformDirection(moveDirection);
                }
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                CanWalkBack = true;
            }
            if (Input.GetKeyUp(KeyCode.S))
            {
                CanWalkBack = false;
                moveDirection = new Vector3(0, GravityMovementSpeed, 0);
                moveDirection = transform.TransformDirection(moveDirection);
            }
            if (CanWalkBack == true)
            {
                if (controller.isGrounded)
                {
                    // Walking back is slower: with the default speed of 2.1, the back speed is 2.1
                    // × 0.7 = 1.47.
                    moveDirection = new Vector3(0, GravityMovementSpeed, -movementSpeed * 0.7f);
                    moveDirection = transform.TransformDirection(moveDirection);
                }
            }

            // The two-key blocks run after the single-key ones, so a diagonal wins. With W and D
            // held on the ground, the local vector is (1.5, -3, 2.1). With W and S both held, the
            // later S block wins.
            if(CanWalk == true)
            {
                if(CanWalkRight == true)
                {
                    if (controller.isGrounded)
                    {
                        moveDirection = new Vector3(movementSpeedSideWays, GravityMovementSpeed, movementSpeed);
                        moveDirection = transform.TransformDirection(moveDirection);
                    }
                }
            }

            if (CanWalk == true)
            {
                if (CanWalkLeft == true)
                {
                    if (controller.isGrounded)
                    {
                        moveDirection = new Vector3(-movementSpeedSideWays, GravityMovementSpeed, movementSpeed);
                        moveDirection = transform.TransformDirection(moveDirection);
                    }
                }
            }

            if (CanWalkBack == true)
            {
                if (CanWalkRight == true)
                {
                    if (controller.isGrounded)
                    {
                        moveDirection = new Vector3(movementSpeedSideWays, GravityMovementSpeed, -movementSpeed * 0.7f);
                        moveDirection = transform.TransformDirection(moveDirection);
                    }
                }
            }

            if (CanWalkBack == true)
            {
                if (CanWalkLeft == true)
                {
                    if (controller.isGrounded)
                    {
                        moveDirection = new Vector3(-movementSpeedSideWays, GravityMovementSpeed, -movementSpeed * 0.7f);
                        moveDirection = transform.TransformDirection(moveDirection);
                    }
                }
            }

            // At 60 frames per second, a grounded walking frame gives y = -3 - 20/60 ≈ -3.33. Move
            // then scales the whole vector by deltaTime to turn it into a distance.
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);

            if(CanWalk == true || CanWalkBack == true || CanWalkLeft == true || CanWalkRight == true)
            {
                // A coroutine starts on every frame a key is held. Those that find the gate closed
                // end at once, so only one clip starts per interval.
                StartCoroutine(PlayFootStepSound());
            }
        }
    }

    IEnumerator PlayFootStepSound()
    {
        // The int overload excludes the upper bound, so the pick is 0, 1 or 2, one for each clip.
        int RandomNumber = Random.Range(0, 3);

        if (CanPlayFootstepSound == true)
        {
            if (RandomNumber == 0)
            {
                AudioSource.PlayClipAtPoint(footstepSound1, transform.position, footstepVolume);
            }
            if (RandomNumber == 1)
            {
                AudioSource.PlayClipAtPoint(footstepSound2, transform.position, footstepVolume);
            }
            if (RandomNumber == 2)
            {
                AudioSource.PlayClipAtPoint(footstepSound3, transform.position, footstepVolume);
            }

            // The gate closes before the wait, so with the default 0.8 s interval at most one step
            // sound starts every 0.8 s.
            CanPlayFootstepSound = false;
            yield return new WaitForSeconds(WaitToPlayFootstepSoundAgain);
            CanPlayFootstepSound = true;
        }
    }

    void DisableMovement()
    {
        AbleToMove = false;
        CanWalk = false;
        CanWalkBack = false;
        CanWalkLeft = false;
        CanWalkRight = false;
        // Leaves no leftover motion from the last walking frame for when input is enabled again.
        moveDirection = new Vector3(0f, 0f, 0f);
        moveDirection = transform.TransformDirection(moveDirection);
    }

    void EnableMovement()
    {
        AbleToMove = true;
        // Only the forward flag is reset here. The other flags keep whatever they held, which
        // after DisableMovement is false.
        CanWalk = false;
        // Reopens the footstep gate, which stays closed if a footstep coroutine was stopped during
        // its wait.
        CanPlayFootstepSound = true;
        movementSpeed = WalkMovementSpeed;
        movementSpeedSideWays = WalkMovementSpeedSideWays;
        // The interval goes back to the value it had at Start, as set in the Inspector.
        WaitToPlayFootstepSoundAgain = defaultWaitToPlayFootstepSoundAgain;
    }
}
