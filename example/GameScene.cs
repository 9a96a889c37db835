/*
 * Builds the whole scene through Host. Small helpers create named GameObjects at given positions,
 * add components and fill serialized fields with Set, which returns the same component so calls
 * can chain. Build runs the sections in a fixed order. Later sections reach earlier objects either
 * as arguments or by name through Host.Find, so that order matters: BuildNitro needs the HUD made
 * in BuildBills, and each settings button must exist before its selected mark is hung under it.
 * Start is separate and runs only once the scene is finished.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built as the engine would load it: objects, components and the settings
/// the scene holds. It starts in the garage.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Every scene object is created through here; coordinates that are left out default to 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        return Host.Create(name, parent, new Vector3(x, y, z));
    }

    /// <summary>
    /// An object with a collider sized sx by sy by sz. The collider is solid unless trigger is
    /// true, which the bill triggers and the barrier trigger use.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float z, float sx, float sy, float sz, bool trigger = false)
    {
        GameObject g = Obj(name, parent, x, y, z);
        Collider c = g.AddComponent<MeshCollider>();
        c.size = new Vector3(sx, sy, sz);
        c.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// A UI button: every such object gets an Image and a UI Button and then the behaviour T, so
    /// all three sit on the same object.
    /// </summary>
    static GameObject Button<T>(string name, GameObject parent) where T : Component
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Image>();
        g.AddComponent<UnityEngine.UI.Button>();
        g.AddComponent<T>();
        return g;
    }

    /// <summary>
    /// Returns the window component rather than its object, which is why callers write .gameObject
    /// to put children under it.
    /// </summary>
    static T Window<T>(string name, GameObject parent) where T : UIBaseWindow
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// timeServerUrl reaches BillsSpawner's serverURL field only through BuildBills.
    /// </summary>
    public static void Build(string timeServerUrl)
    {
        // The game screen starts in the main menu section.
        Obj("GameScreen").AddComponent<BaseGameScreenController>().Set("section", GameSection.MAIN_MENU);
        // The camera starts at (0, 2, -8), the same place as the main view point that BuildPaint
        // makes later, 8 units behind the car at the origin.
        GameObject camera = Obj("Main Camera", null, 0, 2, -8);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The motion effect is added but disabled from the start.
        camera.AddComponent<AmplifyMotionEffect>().enabled = false;
        // The tuning window comes before the car: its first close runs before the car gathers its lights.
        GameObject garage = Obj("GarageUI");
        TuningManager tuning = BuildTuning(garage);
        // The car is built at the origin, and the view points made in BuildPaint aim at that
        // position.
        GameObject car = BuildCar();
        // Tuning parts become children of the car, so BuildCar must run first.
        BuildParts(car, tuning);
        Obj("GameController").AddComponent<GameController>().Set("player", car);
        // The selector points at the car's SelectedPlayerOrder. CarPaintManager reaches the car
        // through it to find the chassis and to name its PlayerPrefs key.
        Obj("PlayerSelector").AddComponent<CurrentPlayerSelector>().Set("selected", car.GetComponent<SelectedPlayerOrder>());
        Obj("GarageManager").AddComponent<GarageManager>();
        Button<BtnExitGarage>("exit_garage", garage);
        BuildSettings(garage);
        // BuildBills creates the HUD object, so it must come before BuildNitro, which finds HUD by
        // name.
        BuildBills(timeServerUrl);
        BuildNitro(car);
        BuildCityObjects();
        // Paint comes last and takes the camera and the car to build the view points around the
        // car.
        BuildPaint(garage, camera, car);
    }

    /// <summary>
    /// A plain UIBaseButton whose click runs handler; it is used where the action is a method on
    /// another component.
    /// </summary>
    static GameObject Handler(string name, GameObject parent, UnityEngine.Events.UnityAction handler)
    {
        GameObject b = Button<UIBaseButton>(name, parent);
        b.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(handler);
        return b;
    }

    /// <summary>
    /// Builds the tuning panel, the part thumbnail template, the preview, the colour picker and
    /// five popups. It then adds the UITuningManager and TuningManager that receive them all, and
    /// finally the window the panel is moved under. It returns the TuningManager.
    /// </summary>
    static TuningManager BuildTuning(GameObject garage)
    {
        // The window's buttons wake before the window, whose first close resets them.
        GameObject panel = Obj("tuning_panel");
        // The three type buttons sit under one bar so that GetComponentsInChildren can gather
        // them.
        GameObject bar = Obj("types", panel);
        string[] types = { "spoiler", "mask", "roof" };
        // Each type button gets its index as type: spoiler 0, mask 1, roof 2, the same order as
        // TuningPartType's Spoiler, Mask and Roof.
        for (int i = 0; i < 3; i++) Button<TuningPartsSelectByTypeButton>(types[i], bar).GetComponent<TuningPartsSelectByTypeButton>().Set("type", i);
        foreach (string t in types)
            Host.Find(t).GetComponent<TuningPartsSelectByTypeButton>().Set("btnThatChange", bar.GetComponentsInChildren<TuningPartsSelectByTypeButton>().Where(b => b.name != t));
        // The thumbnail template is kept under an inactive holder, so the template is not active
        // in the hierarchy.
        GameObject prefabs = Obj("TuningPrefabs");
        prefabs.SetActive(false);
        // The template carries everything a part entry uses: a rect, an image, a UI button, a
        // TuningPart and a TuningPartButton, plus the applied and unpaid marks below.
        GameObject thumb = Host.Create("thumb", prefabs, Vector3.zero, typeof(RectTransform), typeof(Image), typeof(UnityEngine.UI.Button), typeof(TuningPart), typeof(TuningPartButton));
        Obj("applied", thumb).AddComponent<Image>();
        Obj("unpaid", thumb).AddComponent<Image>();
        // The scroll area is itself a UIBaseWindow, and its thumbs child is the content that holds
        // the thumbnails; both go to UITuningManager.
        GameObject scroll = Host.Create("scroll", panel, Vector3.zero, typeof(RectTransform));
        UIBaseWindow scrollWin = scroll.AddComponent<UIBaseWindow>();
        GameObject content = Host.Create("thumbs", scroll, Vector3.zero, typeof(RectTransform));
        GameObject preview = Obj("preview", panel);
        Text price = Obj("price", Obj("price_box", preview)).AddComponent<Text>();
        Text total = Obj("total", panel).AddComponent<Text>();
        Text partName = Obj("part_name", preview).AddComponent<Text>();
        Image partImage = Obj("part_image", preview).AddComponent<Image>();
        // The part image starts with a new sprite already set.
        partImage.sprite = new Sprite();
        UIBaseWindow pickerWin = Window<UIBaseWindow>("part_colour_window", panel);
        HSVPicker picker = Obj("part_picker", pickerWin.gameObject).AddComponent<HSVPicker>();
        // Colour buttons in the tuning colour window are flagged IsInTuning; the paint window's
        // catalog buttons are not.
        Catalog("part_black", pickerWin.gameObject, Color.black).GetComponent<BtnCatalogColor>().IsInTuning = true;
        Catalog("part_yellow", pickerWin.gameObject, Color.yellow).GetComponent<BtnCatalogColor>().IsInTuning = true;
        // The order of these names fixes windows[0] to windows[4]. It must line up with the popup
        // fields set below: free, purchased, not enough money, pay and lose parts.
        string[] popups = { "free_popup", "purchased_popup", "tuning_money_popup", "pay_popup", "lose_parts_popup" };
        UIBaseWindow[] windows = popups.Select(p => Window<UIBaseWindow>(p, garage)).ToArray();
        GameObject managers = Obj("TuningManagers");
        UITuningManager ui = managers.AddComponent<UITuningManager>().Set("pickerWin", pickerWin).Set("picker", picker).Set("thumbPrefab", thumb)
            .Set("buttonsBar", bar).Set("scrollContent", content).Set("ScrollContentWindows", scrollWin).Set("currrentApplyPartViewContainer", preview)
            .Set("previewPriceText", price).Set("previewTotalAmountText", total).Set("currentPartText", partName).Set("currentPartImage", partImage)
            .Set("popupPartFreeAplies", windows[0]).Set("popupPartPurchasedAplies", windows[1]).Set("popupNotEnoughMoney", windows[2])
            .Set("popupPay", windows[3]).Set("popupBackLossApliesPart", windows[4]);
        // TuningManager sits on the same object as UITuningManager and receives it as uiManager.
        TuningManager tuning = managers.AddComponent<TuningManager>().Set("uiManager", ui);
        // The apply button sits in the preview and calls TuningManager directly.
        Handler("apply", preview, tuning.applyCurrentPart);
        // The colour button opens the part colour picker and is also handed back to
        // UITuningManager as colorButton.
        ui.Set("colorButton", Handler("part_colour", panel, ui.ShowPicker).GetComponent<UnityEngine.UI.Button>());
        Button<TuningPayConfirm>("confirm", panel);
        Button<TuningPayBtn>("pay_parts", panel);
        GameObject back = Button<TuningBackBtn>("tuning_back", panel);
        Button<TuningOnlyFreeBtn>("only_free", panel);
        GameObject exit = Button<TuningExitBtn>("tuning_exit", panel);
        // The window is created after the panel and its buttons. The panel is then moved under it
        // with worldPositionStays false, so it keeps its local layout.
        TuningWin win = Window<TuningWin>("tuning_window", garage);
        panel.transform.SetParent(win.transform, false);
        // Open puts the window in windowsToOpen and back puts it in windowsToClose, while exit
        // closes it directly through its close method.
        Button<TuningOpenWinBtn>("open_tuning", garage).GetComponent<TuningOpenWinBtn>().Set("windowsToOpen", new[] { win });
        back.GetComponent<TuningBackBtn>().Set("windowsToClose", new[] { win });
        exit.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(win.close);
        return tuning;
    }

    /// <summary>
    /// Adds the five tuning parts as children of the car, each with its own mesh child.
    /// </summary>
    static void BuildParts(GameObject car, TuningManager tuning)
    {
        // Each free part (price 0) starts applied, so every type begins with one part on:
        // spoiler_none, mask_stock and roof_stock. The spoiler wing (300) and the sport mask (200)
        // start unbought.
        var parts = new (string code, TuningPartType type, float price, bool applied)[] {
            ("spoiler_none", TuningPartType.Spoiler, 0, true), ("spoiler_wing", TuningPartType.Spoiler, 300, false),
            ("mask_stock", TuningPartType.Mask, 0, true), ("mask_sport", TuningPartType.Mask, 200, false), ("roof_stock", TuningPartType.Roof, 0, true) };
        foreach (var p in parts)
        {
            GameObject part = Obj(p.code, car);
            // hasPurchase follows price, so any part with price 0 counts as owned. The thumb
            // sprite is named after the part code.
            part.AddComponent<TuningPart>().Set("thumb", new Sprite { name = p.code }).Set("type", p.type).Set("price", p.price)
                .Set("code", p.code).Set("isApply", p.applied).Set("hasPurchase", p.price == 0);
            Obj("mesh", part).AddComponent<MeshRenderer>();
        }
    }

    /// <summary>
    /// A catalog colour button whose colour is its Image colour; inDecal marks the buttons in the
    /// decal window.
    /// </summary>
    static GameObject Catalog(string name, GameObject parent, Color color, bool inDecal = false)
    {
        GameObject b = Button<BtnCatalogColor>(name, parent);
        b.GetComponent<Image>().color = color;
        b.GetComponent<BtnCatalogColor>().IsInDecal = inDecal;
        return b;
    }

    /// <summary>
    /// Builds the six camera view points, the camera helpers and CameraManager. It also builds the
    /// paint and decal windows with their pickers and catalogs, the paint managers, and the buttons
    /// that switch between them.
    /// </summary>
    static void BuildPaint(GameObject garage, GameObject camera, GameObject car)
    {
        // views and places are parallel arrays: indices 0 to 5 are main, decal, paint, spoiler,
        // mask and roof, and the same indices feed CameraManager's fields below.
        string[] views = { "main", "decal", "paint", "spoiler", "mask", "roof" };
        Vector3[] places = { new Vector3(0, 2, -8), new Vector3(5, 2, 0), new Vector3(-5, 3, -5), new Vector3(0, 2, -6), new Vector3(0, 1.5f, 6), new Vector3(0, 5, -2) };
        var points = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            points[i] = Obj("view_" + views[i], null, places[i].x, places[i].y, places[i].z).transform;
            // Each view point faces the car. The main point at (0, 2, -8) looks along (0, -2, 8),
            // which is forward and slightly down onto the car at the origin.
            points[i].rotation = Quaternion.LookRotation(car.transform.position - places[i]);
        }
        camera.AddComponent<CameraSlerpHelper>();
        camera.AddComponent<CameraSmoothOrbit>().Set("target", car.transform);
        camera.AddComponent<PinchToZoom>().Set("zoomCamera", camera.GetComponent<Camera>());
        // CameraManager gets the camera, the six points in order and the orbit and zoom helpers,
        // which is why those helpers are added just above.
        CameraManager cameras = camera.AddComponent<CameraManager>().Set("mainCamera", camera.GetComponent<Camera>())
            .Set("transformInMainWindows", points[0]).Set("transformInDecalWindows", points[1]).Set("paintTransform", points[2])
            .Set("spoilerTransform", points[3]).Set("maskTransform", points[4]).Set("roofTransform", points[5])
            .Set("cso", camera.GetComponent<CameraSmoothOrbit>()).Set("pinchCamera", camera.GetComponent<PinchToZoom>());

        // The paint window holds its picker, two disabled panels, three catalog colours and the
        // paint button; its popups sit under the garage instead.
        CarPaintWin paint = Window<CarPaintWin>("paint_window", garage);
        HSVPicker picker = Obj("picker", paint.gameObject).AddComponent<HSVPicker>();
        paint.Set("picker", picker).Set("disabledPickerPnl", Obj("picker_disabled", paint.gameObject).AddComponent<UnityEngine.UI.Button>())
            .Set("disabledColorCatalogPnl", Obj("catalog_disabled", paint.gameObject).AddComponent<UnityEngine.UI.Button>());
        Catalog("catalog_blue", paint.gameObject, new Color(0.1f, 0.2f, 0.9f));
        Catalog("catalog_white", paint.gameObject, Color.white);
        Catalog("catalog_yellow", paint.gameObject, Color.yellow);
        Button<BtnPaintCar>("paint", paint.gameObject);
        UIBaseWindow painted = Window<UIBaseWindow>("painted_popup", garage);
        UIBaseWindow poor = Window<UIBaseWindow>("not_enough_money_popup", garage);
        // Closing paint also closes both paint popups, so none is left open once the window goes.
        Button<UIButtonOpenWin>("close_paint", paint.gameObject).GetComponent<UIButtonOpenWin>().Set("windowsToClose", new UIBaseWindow[] { paint, painted, poor });
        // The paint window adds itself to the CloseWindows list of its ChangeIpBB.
        paint.ChangeIpBB.CloseWindows.Add(paint);

        CarVynilWin decal = Window<CarVynilWin>("decal_window", garage);
        HSVPicker decalPicker = Obj("decal_picker", decal.gameObject).AddComponent<HSVPicker>();
        Catalog("decal_black", decal.gameObject, Color.black, true);
        Catalog("decal_cyan", decal.gameObject, Color.cyan, true);
        Image crossHair = Obj("crosshair", garage).AddComponent<Image>();
        GameObject managers = Obj("PaintManagers");
        // UICarPaintManager gets both windows and both popups, and CarPaintManager on the same
        // object reads the picker through it.
        UICarPaintManager ui = managers.AddComponent<UICarPaintManager>().Set("carPaintWin", paint).Set("carDecalWin", decal)
            .Set("carPaintedPopup", painted).Set("notEnoughMoneyPopup", poor);
        managers.AddComponent<CarPaintManager>().Set("uiCarPaintManager", ui);
        // The decal manager uses the CameraManager built above. Painter gets the crosshair image
        // it shows and hides.
        UICarVynilManager vynil = managers.AddComponent<UICarVynilManager>().Set("picker", decalPicker).Set("cameraManager", cameras).Set("decalWin", decal);
        managers.AddComponent<VynilManager>().Set("uiCarVynilManager", vynil).Set("painter", managers.AddComponent<Painter>().Set("crossHair", crossHair));

        GameObject open = Button<UIBaseButton>("open_paint", garage);
        // Opening paint and going back from decals both run switchToPaintCarChasis.
        open.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ui.switchToPaintCarChasis);
        Button<UIBaseButton>("decals", paint.gameObject).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ui.switchToPaintCarDecals);
        Button<UIBaseButton>("factory_colour", paint.gameObject).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ui.restoreToFactoryColor);
        Button<UIBaseButton>("back_to_paint", decal.gameObject).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ui.switchToPaintCarChasis);
        Button<UIButtonOpenWin>("close_decals", decal.gameObject).GetComponent<UIButtonOpenWin>().Set("windowsToClose", new[] { decal });
        // CameraManager's btnsToDisabledWheSlerp gets the open, paint and decals buttons;
        // Host.Find reaches the last two, made above, by name.
        cameras.Set("btnsToDisabledWheSlerp", new[] { open, Host.Find("paint"), Host.Find("decals") }.Select(b => b.GetComponent<UnityEngine.UI.Button>()));
    }

    /// <summary>What the scene does once loaded: the checkpoint items are placed on the ground.</summary>
    public static void Start()
    {
        // Checkpoints start 5 units above the ground box, whose top is at y 0 (centre -0.5, height
        // 1). Both x values, 29 and 31, fall inside its span of 25 to 35.
        foreach (CheckPointItem item in Object.FindObjectsOfType<CheckPointItem>()) item.AlignToTerrain();
    }

    /// <summary>
    /// Places the cones, a barrier group with its trigger, the ground with two checkpoints above
    /// it, and a turret with its inactive bullet template.
    /// </summary>
    static void BuildCityObjects()
    {
        for (int i = 0; i < 3; i++)
        {
            // Cone z is 40 + 5 × i for the first two, giving 40 and 45; the third stands far off
            // at 400.
            GameObject cone = Box("cone_" + (i + 1), null, -6, 0.5f, i < 2 ? 40 + 5 * i : 400, 0.5f, 1, 0.5f);
            cone.AddComponent<MeshRenderer>();
            cone.AddComponent<Rigidbody>();
            // Cones react to objects tagged Player, the tag BuildCar gives the car.
            cone.AddComponent<RepositionableObject>().Set("tags", new[] { "Player" });
            cone.AddComponent<RandomMeshColor>();
        }
        Obj("InteractiveObjects").AddComponent<InteractiveObjectsManager>();
        // The trigger spans 20 wide by 2 high at z 150, and its two barriers are solid children
        // placed 4 units to each side.
        GameObject barriers = Box("barrier_trigger", null, 0, 1, 150, 20, 2, 1, true);
        GameObject[] both = { Box("barrier_1", barriers, -4, 0, 2, 4, 2, 0.5f), Box("barrier_2", barriers, 4, 0, 2, 4, 2, 0.5f) };
        foreach (GameObject b in both) b.AddComponent<MeshRenderer>();
        barriers.AddComponent<HiddenBarrierGroup>().Set("barrierToHidden", both);
        Box("ground", null, 30, -0.5f, 0, 10, 1, 10);
        Obj("checkpoint_1", null, 29, 5, 0).AddComponent<CheckPointItem>();
        Obj("checkpoint_2", null, 31, 5, 2).AddComponent<CheckPointItem>();
        // The bullet sits under an inactive holder, so the template is not active in the
        // hierarchy; the turret receives its Bullet component.
        GameObject prefabs = Obj("Prefabs");
        prefabs.SetActive(false);
        GameObject bullet = Obj("Bullet", prefabs);
        bullet.AddComponent<MeshRenderer>();
        GameObject turret = Obj("turret", null, -5, 0, 12);
        turret.AddComponent<MeshRenderer>();
        // The gun point is 0.5 up and 1 forward from the turret.
        turret.AddComponent<Turret>().Set("bulletPrefab", bullet.AddComponent<Bullet>()).Set("gun", Obj("gun", turret, 0, 0.5f, 1).transform);
    }

    static void BuildNitro(GameObject car)
    {
        // The nitro emitter sits 2.4 behind the car's centre at height 0.4, with one flame 0.4 to
        // each side.
        GameObject emitters = Obj("NitroEmitter", car, 0, 0.4f, -2.4f);
        emitters.AddComponent<NitroParticleEmitter>();
        Obj("FlameL", emitters, -0.4f).AddComponent<EllipsoidParticleEmitter>();
        Obj("FlameR", emitters, 0.4f).AddComponent<EllipsoidParticleEmitter>();
        car.AddComponent<Nitro>();
        car.AddComponent<CarSpeedTuning>().Set("speedFactor", 5);
        car.AddComponent<CustomCameraYawAngle>().Set("customCarDistance", 6);
        Obj("ChaseCamera").AddComponent<CarCamerasController>();
        // HUD comes from BuildBills, so this Host.Find relies on BuildBills running first.
        GameObject hud = Host.Find("HUD");
        GameObject gauge = Obj("nitro_gauge", hud);
        gauge.AddComponent<Slider>();
        gauge.AddComponent<NitroSlider>();
        // The window is created before Set's argument is evaluated, so Host.Find("nitro_window")
        // finds it and the tank slider goes under it.
        NitroWin win = Window<NitroWin>("nitro_window", hud).Set("slider", Obj("tank", Host.Find("nitro_window")).AddComponent<Slider>());
        GameObject nitro = Obj("nitro", win.gameObject);
        // The nitro button has only a UI Button and no Image, and it calls the window's
        // activateNitro.
        nitro.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(win.activateNitro);
    }

    /// <summary>
    /// Builds the sound manager, the HUD with its money text and bill-caught popup, and three bills
    /// under the spawner, which receives the time server URL.
    /// </summary>
    static void BuildBills(string timeServerUrl)
    {
        GameObject sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<BaseSoundManager>().Set("clips", new[] { new AudioClip { name = "bsi_000111" } });
        GameObject hud = Obj("HUD");
        Text money = Obj("money", hud).AddComponent<Text>();
        UIBaseWindow popup = Window<UIBaseWindow>("bill_caught_popup", hud);
        Text amount = Obj("amount", popup.gameObject).AddComponent<Text>();
        GameUIManager manager = hud.AddComponent<GameUIManager>().Set("moneyText", money).Set("billCaughtPopup", popup).Set("billCaughtText", amount);
        Obj("UIController").AddComponent<UIController>().Set("manager", manager);
        GameObject spawner = Obj("BillsSpawner");
        // quantities line up with the bills by index: bill_1 is 100, bill_2 is 200 and bill_3 is
        // 500.
        int[] quantities = { 100, 200, 500 };
        for (int i = 0; i < 3; i++)
        {
            // Bills stand in a row at x 20, with z = 50 + 30 × i, giving 50, 80 and 110.
            GameObject bill = Obj("bill_" + (i + 1), spawner, 20, 0.5f, 50 + 30 * i);
            bill.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "bill", color = Color.green };
            // Each Bill's id is its object name, bill_1 to bill_3.
            bill.AddComponent<Bill>().Set("id", bill.name).Set("quantity", quantities[i]);
            // The trigger is a 1 × 1 × 1 trigger collider centred on the bill, and it carries
            // BillTrigger.
            Box("trigger", bill, 0, 0, 0, 1, 1, 1, true).AddComponent<BillTrigger>();
        }
        spawner.AddComponent<BillsSpawner>().Set("serverURL", timeServerUrl);
    }

    /// <summary>
    /// Builds the settings window with open and close buttons, three control buttons and two speed
    /// unit buttons, each with its selected mark.
    /// </summary>
    static void BuildSettings(GameObject garage)
    {
        SettingsWin win = Window<SettingsWin>("settings_window", garage);
        Button<UIButtonOpenWin>("open_settings", garage).GetComponent<UIButtonOpenWin>().Set("windowsToOpen", new[] { win });
        Button<UIButtonOpenWin>("close_settings", win.gameObject).GetComponent<UIButtonOpenWin>().Set("windowsToClose", new[] { win });
        string[] controls = { "control_buttons", "control_tilt", "control_wheel" };
        // The control index matches ControlType: buttons 0, tilt 1, wheel 2. Selected runs after
        // Button has made the object, because the receiver is evaluated before Set's argument, so
        // Host.Find finds it.
        for (int i = 0; i < controls.Length; i++)
            Button<BtnSetControl>(controls[i], win.gameObject).GetComponent<BtnSetControl>().Set("win", win).Set("control", i)
                .Set("selected", Selected(controls[i]));
        // Unit 0 is km/h and unit 1 is mph, matching SpeedUnit's KMH and MPH.
        string[] units = { "unit_kmh", "unit_mph" };
        for (int i = 0; i < units.Length; i++)
            Button<BtnSetSpeedUnit>(units[i], win.gameObject).GetComponent<BtnSetSpeedUnit>().Set("win", win).Set("unit", i)
                .Set("selected", Selected(units[i]));
    }

    // The "selected" mark of a settings button, hidden until the button is chosen.
    static Image Selected(string button)
    {
        Image image = Obj("selected", Host.Find(button)).AddComponent<Image>();
        image.color = new Color(1, 1, 1, 0);
        return image;
    }

    /// <summary>
    /// The car sits at the origin and is tagged Player, the tag the cones react to.
    /// </summary>
    static GameObject BuildCar()
    {
        GameObject car = Obj("car");
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        car.AddComponent<SelectedPlayerOrder>();
        car.AddComponent<Drivetrain>();
        car.AddComponent<StopCarController>();
        car.AddComponent<MobileCarController>();
        car.AddComponent<CarDynamics>();
        car.AddComponent<SoundController>();
        car.AddComponent<StopCarControllerInitializer>();
        car.AddComponent<PlayerCar>().Set("cityCubeMap", new Cubemap { name = "city" }).Set("garageCubeMap", new Cubemap { name = "garage" });
        // Collider and Body share the same 2 × 1.5 × 4.5 box centred 0.75 up, so the box's bottom
        // is at the car's origin.
        Box("Collider", car, 0, 0.75f, 0, 2, 1.5f, 4.5f);
        Box("Body", car, 0, 0.75f, 0, 2, 1.5f, 4.5f);
        // The paintable chassis is the Body under Prefab, marked CAR_CHASIS for CarPaintManager;
        // it starts red.
        GameObject body = Obj("Body", Obj("Prefab", car));
        body.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "paint", color = new Color(0.8f, 0.1f, 0.1f) };
        body.AddComponent<PaintableObject>().Set("type", PaintableObjectType.CAR_CHASIS);
        body.AddComponent<SkinnableObject>();
        string[] lights = { "FrontLightL", "FrontLightR", "BackLightL", "BackLightR" };
        for (int i = 0; i < 4; i++)
        {
            // Even indices go left (x -0.7) and the first two go to the front (z 2.2). For
            // example, BackLightR at index 3 lands at (0.7, 0.6, -2.2).
            GameObject light = Obj(lights[i], car, i % 2 == 0 ? -0.7f : 0.7f, 0.6f, i < 2 ? 2.2f : -2.2f);
            light.AddComponent<Light>();
            // The first two lights are FRONT and the rest are BACK.
            light.AddComponent<CarLight>().Set("type", i < 2 ? LightType.FRONT : LightType.BACK);
        }
        // The four wheels get no position of their own.
        foreach (string w in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }) Obj(w, car).AddComponent<Wheel>();
        return car;
    }
}
