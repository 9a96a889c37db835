// Stand-in for the vehicle physics asset: CarController (inputs polled each fixed step), the
// mobile controller reading the Throttle and Brake axes, Drivetrain, CarDynamics, SoundController
// and Wheel. It drives no car: the speed comes from the host; these hold what the game sets.
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public abstract class CarController : MonoBehaviour, IShown
{
    public float throttleInput, brakeInput;
    public float throttle, brake;
    public bool smoothInput;
    public Drivetrain drivetrain;

    void Awake()
    {
        drivetrain = GetComponent<Drivetrain>();
    }

    void FixedUpdate()
    {
        GetInput(out throttleInput, out brakeInput, out _, out _, out _, out _, out _);
        throttle = throttleInput;
        brake = brakeInput;
    }

    public string Shown { get { return enabled ? GetType().Name + " throttle input " + throttleInput : null; } }

    protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput,
        out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);
}

public class MobileCarController : CarController
{
    public bool reverse;
    public bool accelKey;

    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput,
        out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        throttleInput = CrossPlatformInputManager.GetAxisRaw("Throttle");
        brakeInput = CrossPlatformInputManager.GetAxisRaw("Brake");
        accelKey = throttleInput > 0;
        reverse = brakeInput > 0 && !accelKey;
        steerInput = handbrakeInput = clutchInput = 0;
        startEngineInput = true;
        targetGear = drivetrain ? drivetrain.gear : 0;
    }
}

public class Drivetrain : MonoBehaviour, IShown
{
    public float velo;
    public int gear;
    public bool automatic = true, shifter, stopForced;
    public CarController carController;
    public string Shown { get { return "gear " + gear + (automatic ? " automatic" : ""); } }

    void FixedUpdate()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body) velo = Vector3.Dot(body.velocity, transform.forward);
    }
}

public class CarDynamics : MonoBehaviour
{
    public enum Controller { external, mobile }
    public CarController carController;

    /// <summary>Enables the controller of that kind, makes it carController and disables the others.</summary>
    public void SetController(string controllerName)
    {
        Controller kind = (Controller)Enum.Parse(typeof(Controller), controllerName);
        CarController[] all = GetComponents<CarController>();
        carController = all.FirstOrDefault(c => (c is MobileCarController) == (kind == Controller.mobile));
        foreach (CarController c in all) c.enabled = c == carController;
    }
}

public class SoundController : MonoBehaviour
{
    public CarController carController;
    public bool paused;
    public void pauseSounds(bool pause) { paused = pause; }
}

public class Wheel : MonoBehaviour { }
