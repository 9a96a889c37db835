using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A button that also closes and opens the windows set on it.
/// </summary>
public class UIButtonOpenWin : UIBaseButton
{
	[SerializeField]
	List<UIBaseWindow> windowsToClose = new List<UIBaseWindow> ();
	[SerializeField]
	List<UIBaseWindow> windowsToOpen = new List<UIBaseWindow> ();

	protected override void doPress ()
	{
		base.doPress ();
		foreach (UIBaseWindow win in windowsToClose) {
			win.close ();
		}
		foreach (UIBaseWindow win in windowsToOpen) {
			win.open ();
		}
	}
}
