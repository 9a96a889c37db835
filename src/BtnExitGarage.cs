/*
 * After base press handling, asks GarageManager to exit the garage.
 */
using UnityEngine;

public class BtnExitGarage : UIBaseButton {
    protected override void doPress() {
        base.doPress();
        Singleton<GarageManager>.Instance.exitGarage();
    }
}
