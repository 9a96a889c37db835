/*
 * Exercises the nitro boost, its gauges, speed tuning, motion blur and the chase camera on a car
 * in the city section. CityCar builds the scene for each test and stores the car in the static Car
 * field, which Speed, Drive and Flames then read, so CityCar must run first in each test. Boosts
 * combines that setup with a push to a given speed and one activation, and reports whether the
 * boost stayed on and raised the speed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class DrivingTests
{
    static GameObject Car;

    /// <summary>
    /// The emitters object holds the nitro particle emitter with two flame children. The race flag
    /// is written after EndScene and before the first Step, so the first frame already sees it.
    /// </summary>
    static Nitro CityCar(bool inRace = false)
    {
        TestScene.Begin(GameSection.GAME);
        Car = TestScene.Car();
        Car.AddComponent<Drivetrain>();
        GameObject emitters = TestScene.Obj("emitters", Car);
        emitters.AddComponent<NitroParticleEmitter>();
        TestScene.Obj("flame0", emitters).AddComponent<EllipsoidParticleEmitter>();
        TestScene.Obj("flame1", emitters).AddComponent<EllipsoidParticleEmitter>();
        Nitro nitro = Car.AddComponent<Nitro>();
        Host.EndScene();
        Singleton<MultiRaceManager>.Instance.getCurrentRaceManager().IsRaceStarted = inRace;
        Host.Step();
        return nitro;
    }

    static float Speed() { return Car.GetComponent<Rigidbody>().velocity.magnitude; }
    /// <summary>
    /// Converts km/h to m/s along the car's forward axis; 50 km/h gives about 13.89 m/s.
    /// </summary>
    static void Drive(float kmh) { Car.GetComponent<Rigidbody>().velocity = Car.transform.forward * kmh / 3.6f; }
    /// <summary>
    /// Only flame0 is checked; the flames count as on when its emit flag is set.
    /// </summary>
    static bool Flames() { return Host.Find("flame0").GetComponent<EllipsoidParticleEmitter>().emit; }

    /// <summary>
    /// The boost counts only if NitroEnable is still true and the speed beats the starting speed by
    /// more than 1 m/s; from 25 km/h that means above about 7.94 m/s.
    /// </summary>
    static bool Boosts(bool inRace, float kmh)
    {
        Nitro nitro = CityCar(inRace);
        Drive(kmh);
        Host.Step();
        nitro.activateNitro();
        Host.Step();
        return nitro.NitroEnable && Speed() > kmh / 3.6f + 1;
    }

    [Fact]
    public void NitroNeedsTwentyKmhInTheOpenWorldAndAHundredTwentyInARace()
    {
        // Each call rebuilds the scene, so the four cases share no tank or speed.
        Assert.False(Boosts(false, 15));
        Assert.True(Boosts(false, 25));
        Assert.False(Boosts(true, 100));
        Assert.True(Boosts(true, 130));
    }

    [Fact]
    public void TheBurstPushesWithFullForceThenFourTenthsWithTheTopGearAndTheFlames()
    {
        Nitro nitro = CityCar();
        Drive(50);
        Host.Step();
        nitro.activateNitro();
        Host.Step();
        float before = Speed();
        Host.Step();
        // One step is expected to add 150 * 0.65 * 0.02 = 1.95 m/s, with gear 6 and the flames on.
        Assert.Equal(150 * 0.65f * 0.02f, Speed() - before, 3);
        Assert.Equal(6, Car.GetComponent<Drivetrain>().gear);
        Assert.True(Flames());
        while (nitro.NitroLeft >= 4.5f * 0.75f) Host.Step();
        before = Speed();
        Host.Step();
        Assert.Equal(0.4f * 150 * 0.65f * 0.02f, Speed() - before, 3);
    }

    [Fact]
    public void TheBoostEndsWhenTheTankIsEmptyAndTheTankRefillsWhileOff()
    {
        Nitro nitro = CityCar();
        Drive(50);
        Host.Step();
        nitro.activateNitro();
        // Step(4) empties the tank, after which NitroEnable and the flames are off.
        Host.Step(4);
        Assert.False(nitro.NitroEnable);
        Assert.False(Flames());
        float left = nitro.NitroLeft;
        Host.Step(1);
        // With the boost off the tank is expected to gain 1/8 = 0.125 over Step(1).
        Assert.Equal(left + 1f / 8, nitro.NitroLeft, 3);
    }

    [Fact]
    public void TheGaugesShowTheTankAndCanBeTappedOnlyWhenFastEnough()
    {
        Nitro nitro = CityCar();
        GameObject gauge = TestScene.Obj("gauge");
        gauge.AddComponent<Slider>();
        gauge.AddComponent<NitroSlider>();
        Slider tank = TestScene.Obj("tank").AddComponent<Slider>();
        TestScene.Obj("win").AddComponent<NitroWin>().Set("slider", tank);
        // At 10 km/h the gauge stays untappable; at 60 km/h it becomes tappable after a short
        // step.
        Drive(10);
        Host.Step(0.1f);
        Assert.False(gauge.GetComponent<Slider>().interactable);
        Drive(60);
        Host.Step(0.1f);
        Assert.True(gauge.GetComponent<Slider>().interactable);
        nitro.activateNitro();
        Host.Step(1);
        // Both sliders show the tank as a fraction of 4.5, and after Step(1) of boosting the tank
        // is below 0.8 of that, under 3.6.
        Assert.Equal(nitro.NitroLeft / 4.5f, gauge.GetComponent<Slider>().value, 2);
        Assert.Equal(nitro.NitroLeft / 4.5f, tank.value, 2);
        Assert.True(tank.value < 0.8f);
    }

    [Fact]
    public void SpeedTuningPushesAlongTheHeadingOnlyWhileTheAcceleratorIsHeldGoingForward()
    {
        CityCar();
        Car.AddComponent<MobileCarController>();
        Car.AddComponent<CarSpeedTuning>().Set("speedFactor", 5);
        // Yawing 90 degrees turns forward into +x, which the direction check below relies on.
        Car.transform.rotation = Quaternion.Euler(0, 90, 0);
        CrossPlatformInputManager.SetAxis("Brake", 0);
        CrossPlatformInputManager.SetAxis("Throttle", 0);
        // 18 km/h is 5 m/s; with no pedal pressed the speed stays 5.
        Drive(18);
        Host.Step(1);
        Assert.Equal(5, Speed(), 2);
        CrossPlatformInputManager.SetAxis("Throttle", 1);
        Host.Step(1);
        // Holding the throttle with speedFactor 5 for Step(1) raises 5 m/s to about 10 along +x.
        Assert.Equal(10, Speed(), 1);
        Assert.Equal(Vector3.right, Car.GetComponent<Rigidbody>().velocity.normalized);
        CrossPlatformInputManager.SetAxis("Throttle", 0);
        CrossPlatformInputManager.SetAxis("Brake", 1);
        Host.Step(1);
        // Braking adds nothing. The brake axis is reset afterwards because input axes outlive the
        // test.
        Assert.Equal(10, Speed(), 1);
        CrossPlatformInputManager.SetAxis("Brake", 0);
    }

    [Fact]
    public void MotionBlurIsOnAboveNinetyFiveKmh()
    {
        CityCar();
        AmplifyMotionEffect blur = Camera.main.gameObject.AddComponent<AmplifyMotionEffect>();
        // 95.4 km/h (26.5 m/s) leaves the blur off, and 97 km/h turns it on.
        Drive(95.4f);
        Host.Step();
        Assert.False(blur.enabled);
        Drive(97);
        Host.Step();
        Assert.True(blur.enabled);
    }

    [Fact]
    public void TheChaseCameraSitsBehindTheCarAtTheCustomDistanceTimesTheMultiplier()
    {
        // Built by hand rather than through CityCar because it needs no drivetrain or nitro.
        TestScene.Begin(GameSection.GAME);
        Car = TestScene.Car();
        Car.AddComponent<CustomCameraYawAngle>().Set("customCarDistance", 6);
        TestScene.Obj("chase").AddComponent<CarCamerasController>();
        Host.EndScene();
        Car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Step();
        // With customCarDistance 6 the camera sits 6.6 behind the car, that is 6 times 1.1. The
        // car faces +x, so behind is -x and the camera looks along +x.
        Assert.Equal(new Vector3(-6.6f, 0, 0), Camera.main.transform.position);
        Assert.Equal(Vector3.right, Camera.main.transform.forward);
    }
}
