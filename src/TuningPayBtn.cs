/*
 * Pay button that acts only when parts have been purchased. A zero total skips payment; otherwise
 * the total is charged through GameMoneyManager and the unpaid parts are bought, or a
 * not-enough-money popup is shown when the purchase fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuningPayBtn : UIBaseButton {
	
	protected override void doPress(){
		base.doPress ();
		if (Singleton<TuningManager>.Instance.hasPurchased()) {
			if (Singleton<TuningManager>.Instance.totalToPay() == 0) {
				// Both success paths end the same way: pay popup, save, rebuild the part list,
				// reset the UI and set the camera's decal switch.
				Singleton<TuningManager>.Instance.UiManager.showPAy();
				Singleton<TuningManager>.Instance.saveAllParts(false, false);
				Singleton<TuningManager>.Instance.initialize();
				Singleton<TuningManager>.Instance.UiManager.reset();
				Singleton<CameraManager>.Instance.swichtToDecal = true;
			} else if (Singleton<GameMoneyManager>.Instance.purchaseWithMoney((long)Singleton<TuningManager>.Instance.totalToPay())) {
				Singleton<TuningManager>.Instance.buyUnpaidParts();
				Singleton<TuningManager>.Instance.UiManager.showPAy();
				Singleton<TuningManager>.Instance.saveAllParts(false, false);
				Singleton<TuningManager>.Instance.initialize();
				Singleton<TuningManager>.Instance.UiManager.reset();
				Singleton<CameraManager>.Instance.swichtToDecal = true;
			} else {
				Singleton<TuningManager>.Instance.UiManager.showNotEnoughMoney();
			}
		}
	}
}
