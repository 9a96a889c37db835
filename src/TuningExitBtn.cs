/*
 * Button whose press runs only the base UIBaseButton handling.
 */
using UnityEngine;

public class TuningExitBtn : UIBaseButton {
	protected override void doPress(){
		base.doPress ();
	}
}
