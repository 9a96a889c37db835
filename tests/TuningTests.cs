/*
 * Checks the tuning window: choosing parts by type, previewing and applying them, and paying for
 * unpaid parts. It also checks the warning on leaving with unpaid parts, saving and reloading
 * parts, part colours, disabled types and zoom in the decal window. Garage reuses
 * PaintTests.Garage and adds, through its callback, four parts on the car, a hidden thumb
 * template, type buttons, five popups, the UI and tuning managers and the window buttons. It then
 * presses open. TuningManager is kept in the static Tuning field for Part and the assertions.
 * Parts live under the car as the code plus _part, while their thumbs are found by the bare code.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TuningTests
{
    static TuningManager Tuning;

    static void Garage(bool keepPrefs = false, params TuningPartType[] disabled)
    {
        PaintTests.Garage(keepPrefs, () =>
        {
            GameObject car = Host.Find("car");
            // Each tuple is code, type and price. spoiler_none and mask_stock start applied
            // because their codes end in _none or stock, and only spoiler_wing costs anything,
            // 300.
            foreach (var p in new[] { ("spoiler_none", 0, 0), ("spoiler_wing", 0, 300), ("mask_stock", 1, 0), ("mask_open", 1, 0) })
            {
                GameObject part = TestScene.Obj(p.Item1 + "_part", car);
                part.AddComponent<TuningPart>().Set("code", p.Item1).Set("type", p.Item2).Set("price", p.Item3).Set("isApply", p.Item1.EndsWith("_none") || p.Item1.EndsWith("stock"));
                TestScene.Obj("mesh", part).AddComponent<MeshRenderer>();
            }
            GameObject prefabs = TestScene.Obj("prefabs");
            // The thumb template sits under an inactive object, so the template itself stays
            // hidden; it carries the applied and unpaid child markers.
            prefabs.SetActive(false);
            GameObject thumb = Host.Create("thumb", prefabs, Vector3.zero, typeof(RectTransform), typeof(Image), typeof(Button), typeof(TuningPart), typeof(TuningPartButton));
            TestScene.Obj("applied", thumb);
            TestScene.Obj("unpaid", thumb);
            GameObject bar = TestScene.Obj("bar");
            // The spoiler button keeps its default type, while the mask button is set to Mask.
            PaintTests.Btn<TuningPartsSelectByTypeButton>("spoiler", bar);
            PaintTests.Btn<TuningPartsSelectByTypeButton>("mask", bar).GetComponent<TuningPartsSelectByTypeButton>().Set("type", TuningPartType.Mask);
            UIBaseWindow[] popups = Enumerable.Range(0, 5).Select(i => TestScene.Obj("popup" + i).AddComponent<UIBaseWindow>()).ToArray();
            // As the tests check, popup2 is the one shown for too little money and popup4 the one
            // shown on back with unpaid parts.
            UITuningManager ui = TestScene.Obj("ui").AddComponent<UITuningManager>().Set("thumbPrefab", thumb).Set("buttonsBar", bar)
                .Set("pickerWin", TestScene.Obj("pickerWin").AddComponent<UIBaseWindow>()).Set("picker", TestScene.Obj("picker").AddComponent<HSVPicker>())
                .Set("colorButton", TestScene.Obj("colour").AddComponent<Button>()).Set("scrollContent", Host.Create("content", TestScene.Obj("scroll"), Vector3.zero, typeof(RectTransform)))
                .Set("previewPriceText", TestScene.Obj("price", TestScene.Obj("box", TestScene.Obj("preview"))).AddComponent<Text>())
                .Set("popupPartFreeAplies", popups[0]).Set("popupPartPurchasedAplies", popups[1]).Set("popupNotEnoughMoney", popups[2]).Set("popupPay", popups[3]).Set("popupBackLossApliesPart", popups[4]);
            // The caller's disabled types go straight to the tuning manager.
            Tuning = TestScene.Obj("tuning").AddComponent<TuningManager>().Set("uiManager", ui).Set("disabledTypes", disabled);
            TuningWin win = TestScene.Obj("window").AddComponent<TuningWin>();
            PaintTests.Btn<TuningOpenWinBtn>("open", null).GetComponent<TuningOpenWinBtn>().Set("windowsToOpen", new[] { win });
            foreach (string b in new[] { "confirm", "payParts", "back", "onlyFree" }) TestScene.Obj(b).AddComponent<Button>();
            Host.Find("confirm").AddComponent<TuningPayConfirm>();
            Host.Find("payParts").AddComponent<TuningPayBtn>();
            Host.Find("back").AddComponent<TuningBackBtn>().Set("windowsToClose", new[] { win });
            Host.Find("onlyFree").AddComponent<TuningOnlyFreeBtn>();
            // This colour button is marked as in tuning, so it colours the current part rather
            // than the body.
            PaintTests.Btn<BtnCatalogColor>("partBlack", null).GetComponent<BtnCatalogColor>().IsInTuning = true;
            Host.Find("partBlack").GetComponent<Image>().color = Color.black;
        });
        // Opening the window last means every test starts with the tuning window open.
        Host.Press(Host.Find("open"));
    }

    static TuningPart Part(string code) { return Tuning.obtainPartInfo(code); }
    static bool Shown(string code) { return Host.Find("car/" + code + "_part/mesh").activeSelf; }
    /// <summary>
    /// Presses the type button, then the thumb with that code.
    /// </summary>
    static void Pick(string type, string code) { Host.Press(Host.Find(type)); Host.Press(Host.Find(code)); }

    [Fact]
    public void ATypeButtonMakesItsAppliedPartCurrentAndAThumbPreviewsAndAppliesItsPart()
    {
        Garage();
        // The type button makes the applied part of that type current and shows only that type's
        // thumbs.
        Host.Press(Host.Find("spoiler"));
        Assert.Same(Part("spoiler_none"), Tuning.CurrentPart);
        Assert.True(Host.Find("spoiler_wing").activeSelf && !Host.Find("mask_stock").activeSelf);
        // Pressing the wing thumb makes it current and applied and swaps the shown mesh. It also
        // puts its 300 price into the total and the price text.
        Host.Press(Host.Find("spoiler_wing"));
        Assert.Same(Part("spoiler_wing"), Tuning.CurrentPart);
        Assert.True(Part("spoiler_wing").IsApply && !Part("spoiler_none").IsApply);
        Assert.True(Shown("spoiler_wing") && !Shown("spoiler_none"));
        Assert.Equal(300, Tuning.totalToPay());
        Assert.Equal("300", Host.Find("price").GetComponent<Text>().text);
    }

    [Fact]
    public void PayingTakesTheTotalOnlyWhenTheMoneyCoversIt()
    {
        Garage();
        Pick("spoiler", "spoiler_wing");
        // With no money, confirm opens popup2 and payParts buys nothing.
        Host.Press(Host.Find("confirm"));
        Assert.True(PaintTests.Open("popup2"));
        Host.Press(Host.Find("payParts"));
        Assert.False(Part("spoiler_wing").HasPurchase);
        Singleton<GameMoneyManager>.Instance.addMoney(500);
        // With 500, confirm opens popup1, and payParts opens popup3 and leaves 500 - 300 = 200.
        Host.Press(Host.Find("confirm"));
        Assert.True(PaintTests.Open("popup1"));
        Host.Press(Host.Find("payParts"));
        Assert.True(PaintTests.Open("popup3"));
        Assert.Equal(200, Singleton<GameMoneyManager>.Instance.getTotalMoney());
        // After a reload with saved prefs, the wing is applied, bought and shown.
        Garage(keepPrefs: true);
        Assert.True(Part("spoiler_wing").IsApply && Part("spoiler_wing").HasPurchase && Shown("spoiler_wing"));
    }

    [Fact]
    public void AFreePickSavesWithoutBuyingTheUnpaidPickAndPayOwesOnlyThatPick()
    {
        Garage();
        Pick("spoiler", "spoiler_wing");
        // The free mask pick adds nothing, so the total stays 300, and paying with 1000 leaves
        // 700. Both picks come back applied after a reload.
        Pick("mask", "mask_open");
        Assert.False(Part("spoiler_wing").HasPurchase);
        Assert.Equal(300, Tuning.totalToPay());
        Singleton<GameMoneyManager>.Instance.addMoney(1000);
        Host.Press(Host.Find("payParts"));
        Assert.Equal(700, Singleton<GameMoneyManager>.Instance.getTotalMoney());
        Garage(keepPrefs: true);
        Assert.True(Part("mask_open").IsApply && Part("spoiler_wing").IsApply);
    }

    [Fact]
    public void BackWarnsOfUnpaidPartsAndOnlyFreeDropsThem()
    {
        Garage();
        Pick("spoiler", "spoiler_wing");
        // Back with an unpaid pick opens popup4 and keeps the window open.
        Host.Press(Host.Find("back"));
        Assert.True(PaintTests.Open("popup4") && PaintTests.Open("window"));
        // Only free drops the unpaid wing and restores spoiler_none. A second back then closes the
        // window, and the garage lights return.
        Host.Press(Host.Find("onlyFree"));
        Assert.True(Part("spoiler_none").IsApply && Shown("spoiler_none") && !Shown("spoiler_wing"));
        Host.Press(Host.Find("back"));
        Assert.False(PaintTests.Open("window"));
        Assert.True(TestScene.Lit(Host.Find("car"), "Front0") && !TestScene.Lit(Host.Find("car"), "Back2"));
    }

    [Fact]
    public void TheSavedPartsComeBackFromJson()
    {
        // Starts a bare scene, since the round trip needs no car or managers.
        Host.BeginScene();
        TuningPart applied = TestScene.Obj("a").AddComponent<TuningPart>(), previewed = TestScene.Obj("b").AddComponent<TuningPart>();
        applied.Code = "a"; applied.IsApply = applied.Active = applied.HasPurchase = true; applied.Color = Color.cyan; applied.Type = TuningPartType.Roof;
        previewed.Active = true;
        // Two parts go through ToJsonArray and FromJsonArray and back into TuningPart objects, in
        // order.
        TuningPart[] back = TuningPart.Array(JsonUtil.FromJsonArray(JsonUtil.ToJsonArray(new JsonUtil[] { applied, previewed })));
        Assert.True(back[0].IsApply && back[0].Active && back[0].HasPurchase);
        Assert.Equal(("a", Color.cyan, TuningPartType.Roof), (back[0].Code, back[0].Color, back[0].Type));
        // The previewed part comes back active but not applied, so the two flags are kept apart.
        Assert.True(back[1].Active && !back[1].IsApply);
    }

    [Fact]
    public void ThePickerAndTheTuningColourButtonsColourTheCurrentPartNotTheBody()
    {
        Garage();
        Host.Press(Host.Find("spoiler"));
        // After the spoiler type button the current part is spoiler_none, and the picker colours
        // its mesh material.
        Tuning.UiManager.ShowPicker();
        Tuning.UiManager.Picker.AssignColor(Color.yellow, false);
        Assert.Equal(Color.yellow, Host.Find("car/spoiler_none_part/mesh").GetComponent<MeshRenderer>().sharedMaterial.color);
        // The black colour button sets the part's own colour, while the body keeps Red.
        Host.Press(Host.Find("partBlack"));
        Assert.Equal(Color.black, Part("spoiler_none").Color);
        Assert.Equal(PaintTests.Red, PaintTests.BodyColor());
    }

    [Fact]
    public void DisabledTypesHideTheirButtonsAndAllHidesTheOpenButton()
    {
        Garage(false, TuningPartType.Mask);
        // Each check follows one step. Disabling Mask hides the mask button and leaves spoiler and
        // open shown, and passing all hides open.
        Host.Step();
        Assert.False(Host.Find("mask").activeSelf);
        Assert.True(Host.Find("spoiler").activeSelf && Host.Find("open").activeSelf);
        Garage(false, TuningPartType.all);
        Host.Step();
        Assert.False(Host.Find("open").activeSelf);
    }

    [Fact]
    public void OpeningTheWindowAgainLeavesOneThumbPerPart()
    {
        Garage();
        Host.Find("window").GetComponent<TuningWin>().close();
        Host.Press(Host.Find("open"));
        // Four children after closing and reopening mean one thumb per part, with no copies left
        // from the first opening.
        Assert.Equal(4, Host.Find("content").transform.childCount);
    }

    [Fact]
    public void AChargeOfTheTotalMadeElsewhereBuysNoPartAndClosingWithNothingSavedTakesTheUnpaidPickOff()
    {
        Garage();
        Pick("spoiler", "spoiler_wing");
        // Adding and spending 300 outside the tuning flow does not mark the wing as bought.
        Singleton<GameMoneyManager>.Instance.addMoney(300);
        Singleton<GameMoneyManager>.Instance.purchaseWithMoney(300);
        Assert.False(Part("spoiler_wing").HasPurchase);
        // Closing the window with nothing saved takes the wing off and puts spoiler_none back.
        Host.Find("window").GetComponent<TuningWin>().close();
        Assert.True(Part("spoiler_none").IsApply && Shown("spoiler_none") && !Shown("spoiler_wing"));
    }

    [Fact]
    public void AScrollInTheDecalWindowNarrowsTheViewNotUnderMinZoomAlsoAfterTheWindowClosed()
    {
        Garage();
        // The tuning window is closed first and the decal window opened through the paint manager,
        // then Step(3) follows.
        Host.Find("window").GetComponent<TuningWin>().close();
        Host.Find("managers").GetComponent<UICarPaintManager>().switchToPaintCarDecals();
        Host.Step(3);
        Input.SetAxis("Mouse ScrollWheel", 1);
        Host.Step();
        // A scroll of 1 brings the field of view to 50, and a scroll of 10 stops it at 30 instead
        // of going lower.
        Assert.Equal(50, Camera.main.fieldOfView, 3);
        Input.SetAxis("Mouse ScrollWheel", 10);
        Host.Step();
        Assert.Equal(30, Camera.main.fieldOfView, 3);
    }
}
