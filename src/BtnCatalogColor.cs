using UnityEngine;

public class BtnCatalogColor : UIBaseButton 
{
	public bool IsInDecal = false;
	public bool IsInTuning = false;

	protected override void doPress ()
	{
		base.doPress ();
		if (button && button.image && !IsInDecal && !IsInTuning) {
			Singleton<CarPaintManager> .Instance.UiCarPaintManager.previewColorAndSelectFromButtonCatalogColor (button.image.color);
		}

		if (button && button.image && IsInDecal) {
			Singleton<VynilManager> .Instance.UICarVynilManager.Picker.AssignColor(button.image.color, false);
		}

		// Only paint buttons preview on the car paint; a tuning button colours the current part.
		if (button && button.image && IsInTuning) {
			Singleton<TuningManager> .Instance.UiManager.Picker.AssignColor(button.image.color, false);
		}
	}
	
}
