using UnityEngine;

public class BtnPaintCar : UIBaseButton 
{
	protected override void doPress ()
	{
		base.doPress ();
		// Painting costs a fixed 500; which popup opens depends on whether that purchase succeeds.
		if (Singleton<GameMoneyManager>.Instance.purchaseWithMoney (500)) {
			Singleton<CarPaintManager> .Instance .UiCarPaintManager .purchaseCarPaint ();
		} else {
			Singleton<CarPaintManager> .Instance .UiCarPaintManager .notEnoughMoney ();
		}

	}
	
}
