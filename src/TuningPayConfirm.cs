/*
 * Confirm step before paying: with purchases pending, it opens the free, purchased or
 * not-enough-money popup, depending on whether the total is zero or affordable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuningPayConfirm : UIBaseButton {
	protected override void doPress(){
		base.doPress ();
		if (Singleton<TuningManager>.Instance.hasPurchased()) {
			if (Singleton<TuningManager>.Instance.totalToPay () == 0) {
				Singleton<TuningManager>.Instance.UiManager.showPartFreeAplies ();
			} else if (Singleton<GameMoneyManager>.Instance.hasEnoughMoney ((long)Singleton<TuningManager>.Instance.totalToPay())) {
				Singleton<TuningManager>.Instance.UiManager.showPartPurchasedAplies ();
			} else {
				Singleton<TuningManager>.Instance.UiManager.showNotEnoughMoney ();
			}
		}
	}
}
