using UnityEngine;

public class BtnPaintCar : UIBaseButton 
{
	protected override void doPress ()
	{
		base.doPress ();
		// Painting costs a fixed PAINT_CAR_PRICE; which popup opens depends on whether that purchase succeeds.
		if (Singleton<GameMoneyManager>.Instance.purchaseWithMoney (CDSettings.PAINT_CAR_PRICE)) {
			Singleton<CarPaintManager> .Instance .UiCarPaintManager .purchaseCarPaint ();
		} else {
			Singleton<CarPaintManager> .Instance .UiCarPaintManager .notEnoughMoney ();
		}

	}
	
}
