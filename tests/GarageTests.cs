/*
 * Covers the garage hold that keeps the car still in the main menu, the release into the city, and
 * the settings buttons that save control and speed unit choices. HeldCar builds a menu-section car
 * with the stop controller, the mobile controller and the initializer, plus a garage manager and
 * an exit button. It zeroes both input axes because CrossPlatformInputManager values carry over
 * between tests. Settings builds the settings window with three control buttons and two unit
 * buttons, each with a mark image. It keeps PlayerPrefs, so a second call stands for a restart
 * that reads the saved choices back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class GarageTests
{
    static GameObject HeldCar()
    {
        TestScene.Begin(GameSection.MAIN_MENU);
        GameObject car = TestScene.Car();
        car.AddComponent<Drivetrain>();
        car.AddComponent<StopCarController>();
        car.AddComponent<MobileCarController>();
        car.AddComponent<CarDynamics>();
        car.AddComponent<SoundController>();
        car.AddComponent<StopCarControllerInitializer>();
        TestScene.Obj("GarageManager").AddComponent<GarageManager>();
        GameObject exit = TestScene.Obj("exit");
        exit.AddComponent<Button>();
        exit.AddComponent<BtnExitGarage>();
        Host.EndScene();
        CrossPlatformInputManager.SetAxis("Throttle", 0);
        CrossPlatformInputManager.SetAxis("Brake", 0);
        Host.Step();
        return car;
    }

    static SettingsWin Settings()
    {
        TestScene.Begin(GameSection.MAIN_MENU, keepPrefs: true);
        SettingsWin win = TestScene.Obj("settings").AddComponent<SettingsWin>();
        // Buttons are named control0 to control2 and unit0 to unit1, and each is given its index
        // as its control or unit choice.
        for (int i = 0; i < 3; i++)
        {
            GameObject b = TestScene.Obj("control" + i, win.gameObject);
            b.AddComponent<Button>();
            b.AddComponent<BtnSetControl>().Set("win", win).Set("control", i).Set("selected", TestScene.Obj("mark", b).AddComponent<Image>());
        }
        for (int i = 0; i < 2; i++)
        {
            GameObject b = TestScene.Obj("unit" + i, win.gameObject);
            b.AddComponent<Button>();
            b.AddComponent<BtnSetSpeedUnit>().Set("win", win).Set("unit", i).Set("selected", TestScene.Obj("mark", b).AddComponent<Image>());
        }
        Host.EndScene();
        win.open();
        return win;
    }

    /// <summary>
    /// A mark counts as shown only at full alpha, 1.
    /// </summary>
    static bool Marked(string button) { return Host.Find("settings/" + button + "/mark").GetComponent<Image>().color.a == 1; }

    [Fact]
    public void SettingsButtonsSaveTheirChoiceMarkOnlyThemselvesAndAreMarkedAgainAfterARestart()
    {
        // Settings keeps prefs, so the test clears them itself to start from no saved choice.
        PlayerPrefs.DeleteAll();
        Settings();
        Assert.True(Host.Press(Host.Find("control2")));
        Assert.True(Host.Press(Host.Find("unit1")));
        // Pressing control2 and unit1 saves STEERING_WHEEL and MPH.
        Assert.Equal((int)ControlType.STEERING_WHEEL, PlayerPrefs.GetInt(CDSettings.PP_SELECTED_CONTROL));
        Assert.Equal((int)SpeedUnit.MPH, PlayerPrefs.GetInt(CDSettings.PP_SELECTED_SPEED_UNIT));
        Assert.True(Marked("control2") && Marked("unit1"));
        Assert.False(Marked("control0") || Marked("control1") || Marked("unit0"));

        // The second build keeps PlayerPrefs, so the marks must come back from the saved values
        // alone.
        Settings();
        Assert.True(Marked("control2") && Marked("unit1"));
        Assert.False(Marked("control0") || Marked("unit0"));
    }

    [Fact]
    public void InTheGarageOnlyTheThrottleReachesTheHeldCar()
    {
        GameObject car = HeldCar();
        StopCarController stop = car.GetComponent<StopCarController>();
        // In the held state the stop controller is on and stopping, and it is the drivetrain's
        // controller. The mobile controller is off, sound is paused and the body is kinematic.
        Assert.True(stop.enabled && stop.stop);
        Assert.False(car.GetComponent<MobileCarController>().enabled);
        Assert.Same(stop, car.GetComponent<Drivetrain>().carController);
        Assert.True(car.GetComponent<SoundController>().paused && car.GetComponent<Rigidbody>().isKinematic);
        // Both pedals and a 10 m/s push are applied. After Step(1) the car has not moved, the
        // throttle reached the stop controller and the brake did not.
        CrossPlatformInputManager.SetAxis("Throttle", 1);
        CrossPlatformInputManager.SetAxis("Brake", 1);
        car.GetComponent<Rigidbody>().velocity = car.transform.forward * 10;
        Host.Step(1);
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.Equal(1, stop.throttleInput);
        Assert.Equal(0, stop.brakeInput);
    }

    [Fact]
    public void ExitGarageSendsTheCarToTheCityInGearOneWithTheAxesCleared()
    {
        GameObject car = HeldCar();
        // The throttle is held before the exit press to show that leaving clears it.
        CrossPlatformInputManager.SetAxis("Throttle", 1);
        Host.Step();
        Assert.True(Host.Press(Host.Find("exit")));
        Drivetrain drive = car.GetComponent<Drivetrain>();
        // After exit the section is GAME and the drivetrain is automatic in gear 1 without a
        // forced stop. The mobile controller replaces the stop controller, back lights replace
        // front ones, and the driving collider is on.
        Assert.Equal(GameSection.GAME, Singleton<BaseGameScreenController>.Instance.Section);
        Assert.Equal(1, drive.gear);
        Assert.True(drive.automatic && !drive.stopForced);
        Assert.Equal(0, CrossPlatformInputManager.GetAxisRaw("Throttle"));
        Assert.True(car.GetComponent<MobileCarController>().enabled);
        Assert.False(car.GetComponent<StopCarController>().enabled);
        Assert.True(TestScene.Lit(car, "Back2") && !TestScene.Lit(car, "Front0"));
        Assert.True(car.GetComponent<PlayerCar>().DrivingCollider.enabled);
        // A free car facing +z covers about 10 m in Step(1) at 10 m/s, hence the range of 9.5 to
        // 10.5.
        car.GetComponent<Rigidbody>().velocity = car.transform.forward * 10;
        Host.Step(1);
        Assert.InRange(car.transform.position.z, 9.5f, 10.5f);
    }

    [Fact]
    public void AReleaseOutsideTheGarageStartsInGearTwoAndKeepsTheAxes()
    {
        GameObject car = HeldCar();
        CrossPlatformInputManager.SetAxis("Throttle", 1);
        // Calling disabledStopController directly, not through the exit button, starts the car in
        // gear 2 and leaves the held throttle at 1.
        car.GetComponent<StopCarControllerInitializer>().disabledStopController();
        Assert.Equal(2, car.GetComponent<Drivetrain>().gear);
        Assert.Equal(1, CrossPlatformInputManager.GetAxisRaw("Throttle"));
    }

    [Fact]
    public void RacingHoldStopsTheCarAndOnlyTheBrakeVariantClearsTheInputs()
    {
        GameObject car = HeldCar();
        StopCarControllerInitializer init = car.GetComponent<StopCarControllerInitializer>();
        Drivetrain drive = car.GetComponent<Drivetrain>();
        drive.carController.throttleInput = 1;
        drive.velo = 5;
        car.GetComponent<Rigidbody>().velocity = Vector3.one;
        // The plain racing hold moves the car to the given pose, makes it kinematic and zeroes the
        // body velocity, but it keeps throttleInput and velo.
        init.enabledStopControllerRacing(new Vector3(5, 0, 5), Quaternion.identity);
        Assert.Equal(new Vector3(5, 0, 5), car.transform.position);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, drive.carController.throttleInput);
        Assert.Equal(5, drive.velo);
        // With the third argument true, the hold also zeroes throttleInput and velo and turns
        // automatic off.
        init.enabledStopControllerRacing(Vector3.zero, Quaternion.identity, true);
        Assert.Equal(0, drive.carController.throttleInput);
        Assert.Equal(0, drive.velo);
        Assert.False(drive.automatic);
    }
}
