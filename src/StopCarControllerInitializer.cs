/*
 * Switches a car between its normal mobile control and a StopCarController that holds it still.
 * Awake caches components and disables the stop controller. enabledStopController hands control to
 * it and parks the car at a given pose, while disabledStopController hands control back.
 * enabledStopControllerRacing only repositions and freezes the body. The enable and disable
 * methods refetch components when any are missing, so they work even before Awake.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(StopCarController))]
public class StopCarControllerInitializer : Singleton<StopCarControllerInitializer>
{
    Drivetrain drivetrain;
    CarDynamics carDynamics;
    StopCarController unityCarController;
    SoundController soundController;

    public void Awake()
    {
        initializeVars();
        if (GetComponent<StopCarController>())
        {
            unityCarController.enabled = false;

        }
    }

    public void enabledStopController(Vector3 posIni, Quaternion rotIni)
    {
        if (isVarsNull())
        {
            initializeVars();
        }

        CarController[] carControllers = GetComponents<CarController>();

        carDynamics.SetController(CarDynamics.Controller.external.ToString());
        drivetrain.stopForced = true;

        // Each other CarController has its throttle and brake zeroed before being disabled, so no
        // stale input carries over. The stop controller is matched by instance id and enabled.
        foreach (CarController c in carControllers)
        {
            if (c.GetInstanceID() != unityCarController.GetInstanceID())
            {
                c.throttleInput = 0;
                c.throttle = 0;
                c.brake = 0;
                c.brakeInput = 0;
                c.enabled = false;
            }
            else
            {
                c.enabled = true;
            }
        }
        // Sound and the drivetrain are pointed at the stop controller so they follow its input,
        // and sounds pause while it holds the car.
        soundController.carController = unityCarController;
        drivetrain.carController = unityCarController;
        unityCarController.stop = true;
        soundController.pauseSounds(true);

        transform.position = posIni;
        transform.rotation = rotIni;

        // The body is kinematic while shifting is switched to manual, and it ends non-kinematic.
        GetComponent<Rigidbody>().isKinematic = true;


        unityCarController.smoothInput = true;
        drivetrain.automatic = false;
        drivetrain.shifter = true;

        GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// This uses drivetrain without reloading it, so Awake must have run first. The body stays
    /// kinematic until disabledStopController clears it.
    /// </summary>
    public void enabledStopControllerRacing(Vector3 posIni, Quaternion rotIni, bool brake = false)
    {
        transform.position = posIni;
        transform.rotation = rotIni;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = true;
        drivetrain.automatic = false;
        drivetrain.shifter = true;

        if (brake)
        {
            drivetrain.velo = 0;
            drivetrain.automatic = false;
            drivetrain.shifter = true;
            // This clears inputs on whichever controller the drivetrain currently holds, which
            // need not be the stop controller.
            drivetrain.carController.throttleInput = 0;
            drivetrain.carController.brakeInput = 0;

        }
    }

    void initializeVars()
    {
        carDynamics = GetComponent<CarDynamics>();
        unityCarController = GetComponent<StopCarController>();
        drivetrain = GetComponent<Drivetrain>();
        unityCarController = GetComponent<StopCarController>();
        soundController = GetComponent<SoundController>();
    }

    /// <summary>
    /// Returns true if any cached component is missing, which triggers a refetch.
    /// </summary>
    bool isVarsNull()
    {
        return carDynamics == null || unityCarController == null || drivetrain == null || unityCarController == null || soundController == null;
    }

    public void disabledStopController(bool garage = false)
    {
        if (isVarsNull())
        {
            initializeVars();
        }

        CarController[] carControllers = GetComponents<CarController>();
        carDynamics.SetController(CarDynamics.Controller.mobile.ToString());

        if (GetComponent<StopCarController>())
        {
            unityCarController.enabled = false;
            unityCarController.stop = false;
        }

        // The drivetrain goes back to the controller held by CarDynamics, and that controller's
        // inputs are then cleared.
        drivetrain.carController = carDynamics.carController;
        drivetrain.automatic = true;
        carDynamics.carController.brakeInput = 0;
        carDynamics.carController.throttleInput = 0;
		carDynamics.carController.throttle = 0;
        drivetrain.shifter = false;
        drivetrain.stopForced = false;
        // Returning to the garage selects gear 1; otherwise gear 2 is selected.
        if (garage)
        {
            drivetrain.gear = 1;
        }
        else
        {
            drivetrain.gear = 2;
        }
        drivetrain.velo = 0;
        GetComponent<Rigidbody>().isKinematic = false;


        soundController.pauseSounds(false);


        // Only the garage case also zeroes the shared Throttle and Brake input axes.
        if (garage)
        {
            CrossPlatformInputManager.SetAxis("Throttle", 0);
            CrossPlatformInputManager.SetAxis("Brake", 0);
        }
    }
}
