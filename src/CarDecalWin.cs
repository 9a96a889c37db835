/*
 * Decal window that turns vynil touch controls off while open and back on when closed.
 */
using UnityEngine;

public class CarDecalWin : CarPaintWin 
{
	public override void doSomeThingWhenOpen ()
	{
		Singleton<VynilManager>.Instance.disableTouchControls ();
	}
	
	public override void doSomeThingWhenClose ()
	{
		Singleton<VynilManager>.Instance.enableTouchControls ();
	}
	
	
}
