/*
 * After the base press, calls TuningManager.saveAllParts(false, true).
 */
using UnityEngine;

public class TuningOnlyFreeBtn : UIBaseButton {
	protected override void doPress(){
		base.doPress ();
		Singleton<TuningManager>.Instance.saveAllParts(false, true);
	}
}
