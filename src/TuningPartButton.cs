/*
 * Previews and applies this object's TuningPart on press; a zero price also saves all parts at
 * once.
 */
using UnityEngine;

public class TuningPartButton : UIBaseButton 
{
	protected override void doPress() {
		base.doPress();
		var curTP = GetComponent<TuningPart>();
		Singleton<TuningManager>.Instance.previewPart(curTP);
		Singleton<TuningManager>.Instance.applyCurrentPart();
		if (curTP.Price == 0) {
			Singleton<TuningManager>.Instance.saveAllParts(false, false);
		}
	}
}
