using System.Collections.Generic;

/// <summary>
/// The windows the back key opens and closes while a window is shown.
/// </summary>
[System.Serializable]
public class ChangeIpBB
{
	public List<UIBaseWindow> OpenWindows = new List<UIBaseWindow> ();
	public List<UIBaseWindow> CloseWindows = new List<UIBaseWindow> ();
}
