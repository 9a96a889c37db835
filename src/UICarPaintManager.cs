/*
 * Coordinates the car paint and decal windows and their popups, forwarding colour actions to the
 * CarPaintManager singleton. switchToPaintCarChasis and switchToPaintCarDecals set
 * isSwitchingToDecalsWin, which CarPaintWin reads to skip its open and close work, then switchTo
 * closes the window being left, opens the target, assigns the initial colour and sets the blocking
 * panels. The back button returns from decals to the chassis window, or else opens and closes the
 * window lists held by the paint window. While enabled it listens for finished rewarded videos and
 * completes the paint purchase when the paint window is open.
 */
using UnityEngine;
using GameTuner;

public class UICarPaintManager : UIBaseManager
{
    [SerializeField]
    private CarPaintWin carPaintWin;
    [SerializeField]
    private CarVynilWin carDecalWin;
    [SerializeField]
    private UIBaseWindow carPaintedPopup;
    [SerializeField]
    private UIBaseWindow notEnoughMoneyPopup;
    /// <summary>
    /// Both picker flags are passed as the show value for the blocking panels in switchTo; with the
    /// decal type the panel methods do nothing, so only the chassis flag has an effect.
    /// </summary>
    [SerializeField]
    private bool openCarPaintWinWithPickerDisabled = false;
    [SerializeField]
    private bool openCarDecalWinWithPickerDisabled = true;
    /// <summary>
    /// When set, switchTo closes the window being left before opening the other one.
    /// </summary>
    [SerializeField]
    private bool closeCarPaintWinWhenSwithingToDecalsWin = true;
    [SerializeField]
    private bool closeCarDecalsWinWhenSwithingToCarPaintWin = true;

    private bool carPaintOpened = false;

    /// <summary>
    /// Set true by switchToPaintCarDecals and false by switchToPaintCarChasis; CarPaintWin and the
    /// back button read it.
    /// </summary>
    private bool isSwitchingToDecalsWin = false;

    /// <summary>
    /// The getter is false when no paint window is assigned, otherwise it is the window's IsOpen.
    /// </summary>
    public bool CarPaintWinOpened
    {
        get { return carPaintWin != null && carPaintWin.IsOpen; }
        set { carPaintOpened = value; }
    }

    /// <summary>
    /// Returns the paint window's picker only when a chassis is selected; a decal or any other type
    /// yields null, so callers must check.
    /// </summary>
    public HSVPicker Picker
    {
        get
        {
            HSVPicker picker = null;
            switch (Singleton<CarPaintManager>.Instance.PaintableObjSelected.Type)
            {
                case PaintableObjectType.CAR_CHASIS:
                    picker = carPaintWin.Picker;
                    break;
                case PaintableObjectType.CAR_DECAL:
                    break;
            }
            return picker;
        }
    }

    public bool IsSwitchingToDecalsWin { get { return isSwitchingToDecalsWin; } }
    

    /// <summary>
    /// This function is called when the object becomes enabled and active.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        AdsHandler.OnIncentivedVideoFinished += OnIncentivizedVideoFinished;
    }

    /// <summary>
    /// This function is called when the behaviour becomes disabled () or inactive.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        AdsHandler.OnIncentivedVideoFinished -= OnIncentivizedVideoFinished;
    }

	public override void doActionWhenInputBackButtonIsPressed() {
		// From the decals window, back goes to the chassis window instead of closing anything.
		if (isSwitchingToDecalsWin) {
			switchToPaintCarChasis ();
		} else {
			// Each window in OpenWindows is opened first, then each in CloseWindows is closed;
			// null or empty lists are skipped.
			if (carPaintWin.ChangeIpBB.OpenWindows != null && carPaintWin.ChangeIpBB.OpenWindows.Count > 0) {
				foreach (UIBaseWindow win in carPaintWin.ChangeIpBB.OpenWindows) {
					open (win, true, true, false);
				}
			}
			
			if (carPaintWin.ChangeIpBB.CloseWindows != null && carPaintWin.ChangeIpBB.CloseWindows.Count > 0) {
				foreach (UIBaseWindow win in carPaintWin.ChangeIpBB.CloseWindows) {
					close (win, true);
				}
			}
		}
	}
	
	public void selectCurrentCarAsPaintableObject()
    {
        GTDebug.log("Selecting current car for painting it", true, true);
        Singleton<CarPaintManager>.Instance.selectCurrentCar();
    }

    public void selectPaintableObject(PaintableObject paintableObj)
    {
        if (paintableObj != null)
        {
            Singleton<CarPaintManager>.Instance.PaintableObjSelected = paintableObj;
        }
        else
        {
            GTDebug.logErrorAlways("Must pass a not null Paintable Object", true, true);
        }
    }

    public void switchToPaintCarChasis()
    {
		GTDebug.log("Switching to Paint Car Chasis window", true, true);
		isSwitchingToDecalsWin = false;
        switchTo(PaintableObjectType.CAR_CHASIS);
    }

    public void switchToPaintCarDecals()
    {
		GTDebug.log("Switching to Car Decals window", true, true);
		isSwitchingToDecalsWin = true;
        switchTo(PaintableObjectType.CAR_DECAL);
    }

    

    public void switchTo(PaintableObjectType type)
    {
        bool openWithPickerDisabled = false;
        UIBaseWindow winToOpen = null;
        UIBaseWindow winToClose = null;

        switch (type)
        {
            case PaintableObjectType.CAR_CHASIS:
                // Choosing the chassis reselects the current car; the decal case keeps whatever
                // object is selected.
                selectCurrentCarAsPaintableObject();
                openWithPickerDisabled = openCarPaintWinWithPickerDisabled;
                winToOpen = carPaintWin;
                if (closeCarDecalsWinWhenSwithingToCarPaintWin) {
                    winToClose = carDecalWin;    
                }
                break;
            case PaintableObjectType.CAR_DECAL: 
                openWithPickerDisabled = openCarDecalWinWithPickerDisabled;
                winToOpen = carDecalWin;
                if (closeCarPaintWinWhenSwithingToDecalsWin) {
                    winToClose = carPaintWin;
                }
                break;
        }

        // With the matching close flag off, winToClose stays null and both windows remain open.
        if(winToClose != null) {
            close(winToClose, true);
        }

        if (winToOpen != null)
        {
            GTDebug.log("Opening window " + winToOpen.name, true, true);
            open(winToOpen, true, true, false);
            // The initial colour is assigned after the window opens, then both panels get
            // openWithPickerDisabled; for example, switching to CAR_CHASIS with
            // openCarPaintWinWithPickerDisabled false hides both blocking buttons.
            Singleton<CarPaintManager>.Instance.assignInitialColor();
            showDisablePickerPanel(type, openWithPickerDisabled);
            showDisableColorCatalogPanel(type, openWithPickerDisabled);
        }
        else
        {
            // Reached only for a type other than chassis or decal.
            GTDebug.logErrorAlways("Can't open window when switching to " + type, true, true);
        }
    }

    /// <summary>
    /// Only the chassis type reaches carPaintWin, and a missing window is skipped.
    /// </summary>
    public void showDisablePickerPanel(PaintableObjectType poType = PaintableObjectType.CAR_CHASIS, bool show = true) 
    {
        switch (poType)
        {
            case PaintableObjectType.CAR_CHASIS:   
                if (carPaintWin) {
                    carPaintWin.showDisabledPickerPnl(show);
                }
                break;
            case PaintableObjectType.CAR_DECAL:
                break;
        }
    }

    public void showDisableColorCatalogPanel(PaintableObjectType poType = PaintableObjectType.CAR_CHASIS, bool show = true)
    {
        switch (poType)
        {
            case PaintableObjectType.CAR_CHASIS:
                if (carPaintWin)
                {
                    carPaintWin.showDisabledColorCatalogPnl(show);
                }
                break;
            case PaintableObjectType.CAR_DECAL:
                break;
        }
    }

    public void assignInitialColor()
    {
        Singleton<CarPaintManager>.Instance.assignInitialColor();
    }

    public void previewColorAndSelectFromButtonCatalogColor(Color color)
    {
        Singleton<CarPaintManager>.Instance.previewColorAndSelectFromButtonCatalogColor(color);
    }

    public void restoreToSavedColor()
    {
        Singleton<CarPaintManager>.Instance.restoreToSavedColor();
    }

    public void restoreToFactoryColor()
    {
        Singleton<CarPaintManager>.Instance.restoreToFactoryColor();
    }

    public void selectCarPaintColorToSave()
    {
        Singleton<CarPaintManager>.Instance.selectCarPaintColorToSave();
    }

    public void purchaseCarPaint()
    {
        // The money check happens in callers such as BtnPaintCar; this method only completes the
        // paint and opens the painted popup.
        Singleton<CarPaintManager>.Instance.purchaseCarPaint();
        open(carPaintedPopup, true, true, false);
    }

    public void notEnoughMoney()
    {
        open(notEnoughMoneyPopup, true, true, false);
    }

    public virtual void OnIncentivizedVideoFinished()
    {
        // A finished rewarded video grants the paint without a charge, but only while the paint
        // window is open and the painted popup is assigned.
        if (CarPaintWinOpened && carPaintedPopup)
        {
            purchaseCarPaint();
        }
    }
}
