/*
 * Back button for tuning: with nothing purchased it acts as a plain open-window button; otherwise
 * a zero total saves and resets the screen, and a nonzero total shows a loss warning.
 */
using UnityEngine;

public class TuningBackBtn : UIButtonOpenWin {

	protected override void doPress ()
	{
		if (Singleton<TuningManager>.Instance.hasPurchased()) {
			if (Singleton<TuningManager>.Instance.totalToPay() == 0) {
				Singleton<TuningManager>.Instance.saveAllParts(false, true);
				Singleton<TuningManager>.Instance.initialize();
				Singleton<TuningManager>.Instance.UiManager.reset();
				Singleton<CameraManager>.Instance.swichtToDecal = true;
			} else {
				Singleton<TuningManager>.Instance.UiManager.showBackLossApliesPart();
			}
		} else {
			base.doPress();
		}
	}

}
