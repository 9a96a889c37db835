/*
 * Tuning window that rebuilds the part list and resets its UI on both open and close, sets the
 * camera's decal or main switch, toggles the selected car's lights and lowers the pinch camera's
 * minimum zoom while open.
 */
using DG.Tweening;
using UnityEngine;

public class TuningWin : UIBaseWindow 
{

	/// <summary>
	/// Pinch camera MinZoom from before the first open; 0 means it hasn't been captured yet.
	/// </summary>
	private float oriZoom;
	private float minZoom = 20;



	public override void doSomeThingWhenOpen ()
	{
		Singleton<TuningManager>.Instance.initialize();
		Singleton<TuningManager>.Instance.UiManager.reset();
		base.doSomeThingWhenOpen();
		Singleton<CameraManager>.Instance.swichtToDecal = true;
		showLight(false, true);
		// Captured only once, so later opens never store the lowered value of 20 as the original.
		if (oriZoom == 0) {
			oriZoom = Singleton<CameraManager>.Instance.PinchCamera.MinZoom;
		}
		Singleton<CameraManager>.Instance.PinchCamera.MinZoom = minZoom;

	}

	public override void doSomeThingWhenClose ()
	{
		Singleton<TuningManager>.Instance.initialize();
		Singleton<TuningManager>.Instance.UiManager.reset();
		Singleton<CameraManager>.Instance.swichtToMain = true;
		base.doSomeThingWhenClose();
		showLight(true, false);
		// Restores the zoom captured on the first open; a close before any open leaves it alone.
		if (oriZoom != 0) {
			Singleton<CameraManager>.Instance.PinchCamera.MinZoom = oriZoom;
		}
	}

	/// <summary>
	/// On open, every car light follows show; on close, the lights are turned on with the menu or
	/// game type chosen from the current section.
	/// </summary>
	private void showLight(bool show = true, bool isOpen = true) {
		SelectedPlayerOrder so = Singleton<CurrentPlayerSelector>.Instance.Selected;
		GameSection section = Singleton<BaseGameScreenController>.Instance.Section;
		if (so && so.GetComponent<PlayerCar>()) {
			if (isOpen) {
				so.GetComponent<PlayerCar>().showAllLight(show);
			} else {
				so.GetComponent<PlayerCar>().showLight(true, (section == GameSection.MAIN_MENU ? LightType.MENU : LightType.GAME) );
			}
		}
	}

}
