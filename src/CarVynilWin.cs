/*
 * Puts the car into vinyl-decal editing when the window opens, by resetting decal windows, turning
 * off car lights, showing the crosshair and hiding tuning parts, and undoes this on close.
 */
using UnityEngine;

public class CarVynilWin : UIBaseWindow {

	[SerializeField]
		private bool isGameScene;
	private bool firstTime = true;
	public override void doSomeThingWhenOpen(){
		Singleton<VynilManager>.Instance.UICarVynilManager.resetDecalWindows ();
		// Only outside the game scene does opening enable all cameras and request the switch to
		// the decal camera.
		if (!isGameScene) {
			Singleton<VynilManager>.Instance.UICarVynilManager.CameraManager.enableAllCam ();
			Singleton<VynilManager>.Instance.UICarVynilManager.CameraManager.swichtToDecal = true;
		
		
		}
		Singleton<VynilManager>.Instance.UICarVynilManager.offCarLights ();
		Singleton<VynilManager>.Instance.Painter.enabledCrossHair ();
		Singleton<TuningManager>.Instance.showParts(false);

	}

		

		
	public override void doSomeThingWhenClose(){

		// Skipped only on the first close, because firstTime is cleared at the end of this method.
		if (!firstTime) {
			Singleton<VynilManager>.Instance.resetToLastSkin ();
			Singleton<VynilManager>.Instance.UICarVynilManager.onCarLights ();
			Singleton<TuningManager>.Instance.showParts(true);
						
		}
		Singleton<VynilManager>.Instance.UICarVynilManager.closeActualWin ();
		Singleton<VynilManager>.Instance.UICarVynilManager.CameraManager.resetAllCameras ();
		Singleton<VynilManager>.Instance.UICarVynilManager.CameraManager.disableAllCam ();
		Singleton<VynilManager>.Instance.UICarVynilManager.CameraManager.swichtToMain = true;
		
		Singleton<VynilManager>.Instance.Painter.disabledCrossHair ();
		firstTime = false;

		
	}
		
}
