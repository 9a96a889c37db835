/*
 * Builds a garage with a red car body, a camera manager with six named views, the paint and decal
 * windows and their managers. The tests then check paying for paint, reverting an unpaid preview,
 * rewarded videos, the decal window and camera drags. Garage stores the managers and windows in
 * static fields that OpenAndPreviewBlue and the tests use afterwards. Garage, Btn, BodyColor and
 * Open are also used by TuningTests, which adds its own objects through the more callback. A
 * second Garage call with keepPrefs set reads back what the first one saved.
 */
using GameTuner;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaintTests
{
    /// <summary>
    /// Red is the body's starting colour and Blue is the colour of the catalogue button;
    /// TuningTests reads both.
    /// </summary>
    public static readonly Color Red = new Color(0.8f, 0.1f, 0.1f), Blue = new Color(0.1f, 0.2f, 0.9f);
    static UICarPaintManager Ui;
    static CarPaintWin Paint;
    static CarVynilWin Decal;
    static CameraManager Cameras;
    static GameObject Car;

    static T Win<T>(string name) where T : UIBaseWindow { return TestScene.Obj(name).AddComponent<T>(); }

    /// <summary>
    /// Gives the button an Image so its colour can be set, a Button for Host.Press, and the
    /// behaviour under test.
    /// </summary>
    public static GameObject Btn<T>(string name, GameObject parent) where T : Component
    {
        GameObject b = TestScene.Obj(name, parent);
        b.AddComponent<Image>();
        b.AddComponent<Button>();
        b.AddComponent<T>();
        return b;
    }

    /// <summary>The garage with the car, the camera's views, the paint and decal windows and their managers.</summary>
    public static GameObject Garage(bool keepPrefs = false, System.Action more = null)
    {
        TestScene.Begin(GameSection.MAIN_MENU, keepPrefs);
        Car = TestScene.Car();
        GameObject body = Host.Find("car/Prefab/Body");
        // Red is written into the shared body material, which every colour check later reads.
        body.GetComponent<MeshRenderer>().sharedMaterial.color = Red;
        body.AddComponent<PaintableObject>();
        body.AddComponent<SkinnableObject>();
        GameObject cam = Camera.main.gameObject;
        cam.AddComponent<CameraSlerpHelper>();
        // The locked button is the one the closing test sees turned off while the camera moves
        // between views.
        Cameras = cam.AddComponent<CameraManager>().Set("mainCamera", Camera.main).Set("btnsToDisabledWheSlerp", new[] { TestScene.Obj("locked").AddComponent<Button>() })
            .Set("cso", cam.AddComponent<CameraSmoothOrbit>().Set("target", Car.transform)).Set("pinchCamera", cam.AddComponent<PinchToZoom>().Set("zoomCamera", Camera.main));
        foreach (string view in new[] { "transformInMainWindows", "transformInDecalWindows", "paintTransform", "spoilerTransform", "maskTransform", "roofTransform" })
            Cameras.Set(view, TestScene.Obj(view, null, view.Length, 2, -5).transform);
        Paint = Win<CarPaintWin>("paint").Set("picker", TestScene.Obj("picker").AddComponent<HSVPicker>());
        Decal = Win<CarVynilWin>("decal");
        Btn<BtnCatalogColor>("blue", Paint.gameObject).GetComponent<Image>().color = Blue;
        Btn<BtnPaintCar>("pay", Paint.gameObject);
        GameObject managers = TestScene.Obj("managers");
        Ui = managers.AddComponent<UICarPaintManager>().Set("carPaintWin", Paint).Set("carDecalWin", Decal)
            .Set("carPaintedPopup", Win<UIBaseWindow>("painted")).Set("notEnoughMoneyPopup", Win<UIBaseWindow>("poor"));
        managers.AddComponent<CarPaintManager>().Set("uiCarPaintManager", Ui);
        UICarVynilManager vynil = managers.AddComponent<UICarVynilManager>().Set("cameraManager", Cameras).Set("decalWin", Decal);
        managers.AddComponent<VynilManager>().Set("uiCarVynilManager", vynil)
            .Set("painter", managers.AddComponent<Painter>().Set("crossHair", TestScene.Obj("crosshair").AddComponent<Image>()));
        TestScene.Obj("HUD").AddComponent<GameUIManager>().Set("moneyText", TestScene.Obj("money").AddComponent<Text>());
        // The callback runs before EndScene so its objects join the same scene.
        if (more != null) more();
        Host.EndScene();
        Host.Step(1.5f);
        return body;
    }

    public static Color BodyColor() { return Host.Find("car/Prefab/Body").GetComponent<MeshRenderer>().sharedMaterial.color; }
    public static bool Open(string window) { return Host.Find(window).GetComponent<UIBaseWindow>().IsOpen; }

    static void OpenAndPreviewBlue()
    {
        Ui.switchToPaintCarChasis();
        Assert.True(Host.Press(Host.Find("blue")));
        Assert.Equal(Blue, BodyColor());
    }

    [Fact]
    public void PayingFiveHundredKeepsTheColourAndShortOfMoneyNothingIsTaken()
    {
        Garage();
        OpenAndPreviewBlue();
        // With no money, paying opens the poor popup only, and closing puts Red back.
        Host.Press(Host.Find("pay"));
        Assert.True(Open("poor"));
        Assert.False(Open("painted"));
        Paint.close();
        Assert.Equal(Red, BodyColor());

        // 600 minus the 500 price leaves 100, which the HUD text shows as "100".
        Singleton<GameMoneyManager>.Instance.addMoney(600);
        OpenAndPreviewBlue();
        Host.Press(Host.Find("pay"));
        Assert.True(Open("painted"));
        Assert.Equal(100, Singleton<GameMoneyManager>.Instance.getTotalMoney());
        Assert.Equal("100", Host.Find("money").GetComponent<Text>().text);
        Paint.close();
        Assert.Equal(Blue, BodyColor());
        // Rebuilding with keepPrefs shows Blue, so the paid colour was saved.
        Garage(keepPrefs: true);
        Assert.Equal(Blue, BodyColor());
    }

    [Fact]
    public void ClosingWithoutPayingBringsTheSavedColourBackAndGlidesToTheMainView()
    {
        Garage();
        OpenAndPreviewBlue();
        // After Step(3) the camera rests on the paint view.
        Host.Step(3);
        Assert.Equal(Cameras.transform.position, Host.Find("paintTransform").transform.position);
        Paint.close();
        Assert.Equal(Red, BodyColor());
        // One step after closing, the locked button is off. Step(1.5f) later the camera is at the
        // main view and the button is on again.
        Host.Step();
        Assert.False(Host.Find("locked").GetComponent<Button>().interactable);
        Host.Step(1.5f);
        Assert.Equal(Cameras.transform.position, Host.Find("transformInMainWindows").transform.position);
        Assert.True(Host.Find("locked").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ARewardedVideoPaintsForFreeOnlyWhileThePaintWindowIsOpen()
    {
        Garage();
        // A finished video before the paint window opens paints nothing. While the window is open,
        // a video opens the painted popup with no money spent, and closing keeps Blue.
        AdsHandler.reportIncentivedVideoFinished();
        Assert.False(Open("painted"));
        OpenAndPreviewBlue();
        AdsHandler.reportIncentivedVideoFinished();
        Assert.True(Open("painted"));
        Paint.close();
        Assert.Equal(Blue, BodyColor());
    }

    [Fact]
    public void DecalWindowTakesTheLightsAndPartsAwayAndTheBackKeyReturnsToPainting()
    {
        Garage();
        // The spoiler part is applied and active and has a mesh child, so hiding parts can be
        // checked on it.
        GameObject part = TestScene.Obj("spoiler", Car);
        part.AddComponent<TuningPart>().IsApply = true;
        part.GetComponent<TuningPart>().Active = true;
        TestScene.Obj("mesh", part);
        Ui.switchToPaintCarChasis();
        // The decal window replaces the paint window, turns the front lights off, shows the
        // crosshair and hides the part mesh.
        Ui.switchToPaintCarDecals();
        Assert.True(Decal.IsOpen && !Paint.IsOpen);
        Assert.False(TestScene.Lit(Car, "Front0"));
        Assert.True(Host.Find("crosshair").activeSelf);
        Assert.False(Host.Find("car/spoiler/mesh").activeSelf);
        // The back key reverses all of that after one step, with front lights on and back lights
        // off as in the garage.
        Input.PressBack();
        Host.Step();
        Assert.True(Paint.IsOpen && !Decal.IsOpen);
        Assert.True(TestScene.Lit(Car, "Front0") && !TestScene.Lit(Car, "Back2"));
        Assert.False(Host.Find("crosshair").activeSelf);
        Assert.True(Host.Find("car/spoiler/mesh").activeSelf);
    }

    [Fact]
    public void ADragOrbitsTheCameraWhileTheDecalWindowIsOpen()
    {
        Garage();
        Ui.switchToPaintCarDecals();
        Host.Step(3);
        Vector3 before = Cameras.transform.position;
        // A 100 pixel horizontal drag with the button held, spread over two steps.
        Input.SetMousePosition(400, 300);
        Input.HoldButton(true);
        Host.Step();
        Input.SetMousePosition(500, 300);
        Host.Step();
        Input.HoldButton(false);
        Assert.NotEqual(before, Cameras.transform.position);
        // The camera moves but its distance to the car stays equal to three places, so the drag
        // orbits rather than zooms.
        Assert.Equal(Vector3.Distance(before, Car.transform.position), Vector3.Distance(Cameras.transform.position, Car.transform.position), 3);
        Assert.True(Cameras.cameraIsMovedByuser());
    }
}
