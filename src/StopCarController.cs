/*
 * Holds the car still while letting throttle through. Each input poll reads only the throttle
 * axis, keeps the engine on with gear 1, and zeroes drivetrain velo and the Rigidbody velocity.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class StopCarController : CarController
{
    public bool stop = false;
    public string throttleAxis = "Throttle";

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput,
      out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        throttleInput = CrossPlatformInputManager.GetAxisRaw(throttleAxis);
        brakeInput = 0;
        steerInput = 0;
        handbrakeInput = 0;
        clutchInput = 0;
        startEngineInput = true;
        targetGear = 1;
        drivetrain.velo = 0;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
       
    }
}
