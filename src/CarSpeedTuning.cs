/*
 * Two components share this file: a camera mover and a speed boost for the player's car.
 * CameraSlerpHelper eases an assigned camera toward a target position and rotation while returning
 * its field of view to a captured value, then runs a per-call callback and raises the static
 * endSlerping event. CarSpeedTuning finds the player's MobileCarController and Rigidbody in Awake.
 * On each physics step while the car moves forward under acceleration, it adds a small push along
 * the car's forward axis.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

public class CameraSlerpHelper : MonoBehaviour
{
    private Camera mainCamera;
    public Camera MainCamera
    {
        get { return mainCamera; }
        set { mainCamera = value; }
    }

    /// <summary>
    /// Starts with an empty delegate so raising it with no subscribers does not throw.
    /// </summary>
    public static event Action endSlerping = delegate {};
    /// <summary>
    /// This is the field of view the lerp returns to. A value of zero means it has not been
    /// captured yet, so Update keeps retrying once MainCamera is set.
    /// </summary>
    private float initialZoom;
    private bool isLerping;
    public bool IsLerping
    {
        get { return isLerping; }
        set { isLerping = value; }
    }
    private Vector3 _startPosition;
    private Vector3 _endPosition;
    private Quaternion _endRotation;
    private float _timeStartedLerping;
    [SerializeField] private float timeTakenDuringLerp = 1f;
    private Action func;

    private void Start()
    {
        if (MainCamera)
        {
            initialZoom = MainCamera.fieldOfView;
        }
    }

    void Update()
    {
        if (MainCamera && initialZoom == 0)
        {
            initialZoom = MainCamera.fieldOfView;
        }
    }
    private void FixedUpdate()
    {
        if (isLerping)
        {
            // Progress is the elapsed time divided by timeTakenDuringLerp; with 1 second, half a
            // second in gives 0.5.
            float timeSinceStarted = Time.time - _timeStartedLerping;
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            // Each step lerps from the camera's current pose rather than a fixed start, so motion
            // is fast early and slows as the gap shrinks. At 0.5, the camera covers half of the
            // remaining distance in that step.
            MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, _endPosition, percentageComplete);
            MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, _endRotation, percentageComplete);
            MainCamera.fieldOfView = Mathf.Lerp(MainCamera.fieldOfView, initialZoom, percentageComplete);

            // The camera snaps to the exact targets, then the per-call callback runs before the
            // shared event, and only then is isLerping cleared.
            if (percentageComplete >= 1.0f)
            {
                MainCamera.transform.position = _endPosition;
                MainCamera.transform.rotation = _endRotation;
                MainCamera.fieldOfView = initialZoom;
                func();
                endSlerping();
                isLerping = false;
            }
        }
    }

    /// <summary>
    /// Timing restarts from now; the callback given here runs once when the lerp completes.
    /// </summary>
    public void StartLerping(Vector3 endPos, Quaternion endRot, Action function)
    {
        isLerping = true;
        _timeStartedLerping = Time.time;
        _startPosition = transform.position;
        _endPosition = endPos;
        _endRotation = endRot;
        func = function;
    }
}



public class CarSpeedTuning : MonoBehaviour
{
    [SerializeField] private float speedFactor;

    private MobileCarController carController;
    private Rigidbody carBody;


    void Awake()
    {
        // Components come from the player held by the GameController singleton; if either is
        // missing, it stays null and FixedUpdate does nothing.
        if (Singleton<GameController>.Instance.Manager.Player != null)
        {
            carController = Singleton<GameController>.Instance.Manager.Player.GetComponent<MobileCarController>();
            carBody = Singleton<GameController>.Instance.Manager.Player.GetComponent<Rigidbody>();
        }

        if (carController == null)
        {
            GTDebug.logErrorAlways("Not found MobileCarController", true, true);
        }
        if (carBody == null)
        {
            GTDebug.logErrorAlways("Not found Rigidbody", true, true);
        }
    }

    void FixedUpdate()
    {
        if (carController && carBody)
        {
            // A stationary car gets no push because the speed must be above zero, and reversing or
            // releasing the accelerator also skips it.
            if (carBody.velocity.magnitude > 0 && !carController.reverse && carController.accelKey)
            {
                // The push is along the car's own forward. With speedFactor 5 and a fixed step of
                // 0.02, each step adds 0.1.
                carBody.velocity += carBody.transform.forward * Time.fixedDeltaTime * speedFactor;
            }
        }
    }
}
