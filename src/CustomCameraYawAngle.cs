/*
 * Holds per-car camera settings set in the Inspector: chase-camera height and yaw, plus
 * mirror-camera yaw, distance, height, pitch and damping. Other code reads these through the
 * properties, and some of the properties can also be set. On Start, only the custom car distance
 * and the distance multiplier are pushed into the CarCamerasController singleton, and each is sent
 * only when it is positive.
 */
using UnityEngine;

public class CustomCameraYawAngle : MonoBehaviour
{
    [SerializeField, Header("Custom Camera Values")] private bool useCameraCustomValues;
    [SerializeField]
    private float customCarDistance;
    [SerializeField] private float customCarDistanceBack;

    [SerializeField] private float heightCamera;
    [SerializeField] private float yawCamera;

    [SerializeField, Header("Custom Mirror Camera Values")]
    private bool useMirrorCustomValues;
    [SerializeField] private float yawAngle;
    [SerializeField] private float customDistanceMultiplator = 1.1f;
    [SerializeField] private float distance = 10.0f;
    [SerializeField] private float height = 2.5f;
    [SerializeField] private float pitchAngle = -2.5f;
    [SerializeField] private float rotationDamping = 3.0f;
    [SerializeField] private float heightDamping = 2.0f;

    public float CustomCarDistanceBack
    {
        get { return customCarDistanceBack; }
    }

    public float Distance
    {
        get { return distance; }
    }

    public float Height
    {
        get { return height; }
    }

    public float YawAngle
    {
        get { return yawAngle; }
    }

    public float PitchAngle
    {
        get { return pitchAngle; }
        set { pitchAngle = value; }
    }

    public float RotationDamping
    {
        get { return rotationDamping; }
    }

    public float HeightDamping
    {
        get { return heightDamping; }
    }

    public bool UseMirrorCustomValues
    {
        get { return useMirrorCustomValues; }
        set { useMirrorCustomValues = value; }
    }

    public bool UseCameraCustomValues
    {
        get { return useCameraCustomValues; }
        set { useCameraCustomValues = value; }
    }

    public float HeightCamera
    {
        get { return heightCamera; }
        set { heightCamera = value; }
    }

    public float YawCamera
    {
        get { return yawCamera; }
        set { yawCamera = value; }
    }

    void Start()
    {
        // With the default of 0, nothing is sent and the controller keeps its own distance.
        if (customCarDistance > 0)
        {
            Singleton<CarCamerasController>.Instance.setCustomCarDistance(customCarDistance);
        }

        // The default 1.1 is positive, so it is sent unless set to zero or below.
        if (customDistanceMultiplator > 0)
        {
            Singleton<CarCamerasController>.Instance.setCustomCameraMultiplicator(customDistanceMultiplator);
        }
    }
}
