using UnityEngine;

public class BtnCatalogColor : UIBaseButton 
{
	public bool IsInDecal = false;
	public bool IsInTuning = false;

	protected override void doPress ()
	{
		base.doPress ();
		if (button && button.image && !IsInDecal) {
			Singleton<CarPaintManager> .Instance.UiCarPaintManager.previewColorAndSelectFromButtonCatalogColor (button.image.color);
		}

		if (button && button.image && IsInDecal) {
			Singleton<VynilManager> .Instance.UICarVynilManager.Picker.AssignColor(button.image.color, false);
		}

		// IsInTuning is checked on its own, so a tuning button with IsInDecal false also previews
		// the color on the car paint.
		if (button && button.image && IsInTuning) {
			Singleton<TuningManager> .Instance.UiManager.Picker.AssignColor(button.image.color, false);
		}
	}
	
}
