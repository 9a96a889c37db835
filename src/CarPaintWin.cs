/*
 * Paint window holding an HSV picker and two optional blocking buttons that can be shown over the
 * picker and the colour catalog. On open it switches the camera to paint mode and records the
 * starting colour and matte state; on close it returns the camera, restores the saved colour and
 * may reload the shader. All of that is skipped while the paint manager reports a switch to the
 * decals window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPaintWin : UIBaseWindow 
{
	[SerializeField] private Button disabledPickerPnl;
	[SerializeField] private Button disabledColorCatalogPnl;
	
	[SerializeField] private HSVPicker picker;
	public HSVPicker Picker
	{
		get { return picker; }
	}

	
	public void showDisabledPickerPnl(bool show = true)
	{
		if (disabledPickerPnl) {
			disabledPickerPnl.gameObject.SetActive (show);
		}
	}
	
	public void showDisabledColorCatalogPnl(bool show = true)
	{
		if (disabledColorCatalogPnl) {
			disabledColorCatalogPnl.gameObject.SetActive (show);
		}
	}

	public override void open ()
	{
		base.open ();
	}

	public override void close ()
	{
		base.close ();
	}

	public override void doSomeThingWhenOpen ()
	{
		// Opening or closing as part of a switch to decals leaves camera, colour and shader state
		// untouched.
		if (!Singleton<CarPaintManager>.Instance.UiCarPaintManager.IsSwitchingToDecalsWin) {
			Singleton<CameraManager>.Instance.swichtToPaint = true;
			Singleton<CarPaintManager>.Instance.UiCarPaintManager.assignInitialColor ();
			Singleton<VynilManager>.Instance.ChangeShader = false;
			// IsMatteDefault becomes true when isMatte() of the selected object returns more than
			// zero.
			Singleton<VynilManager>.Instance.IsMatteDefault = Singleton<VynilManager>.Instance.SkinnableObjSelected.isMatte () > 0f;
        }
	}
	
	public override void doSomeThingWhenClose ()
	{
		if (!Singleton<CarPaintManager>.Instance.UiCarPaintManager.IsSwitchingToDecalsWin) {
			Singleton<CameraManager>.Instance.swichtToMain = true;
			Singleton<CarPaintManager> .Instance .UiCarPaintManager .restoreToSavedColor ();
			// The shader is reloaded only when ChangeShader stayed false and an object is still
			// selected.
			if (!Singleton<VynilManager>.Instance.ChangeShader && Singleton<VynilManager>.Instance.SkinnableObjSelected != null)
				Singleton<VynilManager>.Instance.SkinnableObjSelected.loadShader (false, 1f);
		}
	}

}
