/*
 * The engine does not call manualUpdate; some caller must run it, and it has an effect only after
 * enabledCamera.
 */
using UnityEngine;

/// <summary>
/// While enabled, the scroll changes the camera's field of view, never under MinZoom.
/// </summary>
public class PinchToZoom : MonoBehaviour
{
	[SerializeField]
	Camera zoomCamera;
	[SerializeField]
	float minZoom = 30f;
	[SerializeField]
	float degreesPerScroll = 10f;
	bool isEnabled;

	public bool movedByUser;

	public bool IsEnabled {
		get {
			return isEnabled;
		}
	}

	public float MinZoom {
		get {
			return minZoom;
		}
		set {
			minZoom = value;
		}
	}

	public void enabledCamera ()
	{
		isEnabled = true;
	}

	public void disabledCamera ()
	{
		isEnabled = false;
	}

	public void manualUpdate ()
	{
		float scroll = Input.GetAxis ("Mouse ScrollWheel");
		if (!isEnabled || scroll == 0) {
			return;
		}
		// A field of view of 60 with scroll 0.5 becomes 55, while scroll 4 would give 20 and is
		// held at 30. movedByUser is never cleared here.
		zoomCamera.fieldOfView = Mathf.Max (minZoom, zoomCamera.fieldOfView - scroll * degreesPerScroll);
		movedByUser = true;
	}
}
