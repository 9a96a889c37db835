using UnityEngine;

public class VynilManager : MonoBehaviour
{
	[SerializeField]
	UICarVynilManager uiCarVynilManager;
	[SerializeField]
	Painter painter;
	bool isTouchControlsEnabled = true;

	public UICarVynilManager UICarVynilManager {
		get {
			return uiCarVynilManager;
		}
	}

	public Painter Painter {
		get {
			return painter;
		}
	}

	public bool ChangeShader { get; set; }

	public bool IsMatteDefault { get; set; }

	public bool IsTouchControlsEnabled {
		get {
			return isTouchControlsEnabled;
		}
	}

	/// <summary>
	/// The selected car's skin.
	/// </summary>
	public SkinnableObject SkinnableObjSelected {
		get {
			SelectedPlayerOrder car = Singleton<CurrentPlayerSelector>.Instance.Selected;
			return car ? car.GetComponentInChildren<SkinnableObject> (true) : null;
		}
	}

	public void enableTouchControls ()
	{
		isTouchControlsEnabled = true;
	}

	public void disableTouchControls ()
	{
		isTouchControlsEnabled = false;
	}

	/// <summary>
	/// The skin goes back to the form it had when the paint window opened.
	/// </summary>
	public void resetToLastSkin ()
	{
		if (SkinnableObjSelected) {
			SkinnableObjSelected.loadShader (IsMatteDefault, 1f);
		}
	}
}
