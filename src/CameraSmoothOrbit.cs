using UnityEngine;

/// <summary>
/// While enabled, a drag with the mouse button held orbits the camera around the target.
/// </summary>
public class CameraSmoothOrbit : MonoBehaviour
{
	[SerializeField]
	Transform target;
	[SerializeField]
	float degreesPerPixel = 0.3f;
	bool isEnabled;
	Vector3 lastMouse;
	bool dragging;

	public bool movedByUser;

	public bool IsEnabled {
		get {
			return isEnabled;
		}
	}

	public void enabledCamera ()
	{
		isEnabled = true;
	}

	public void disabledCamera ()
	{
		isEnabled = false;
		dragging = false;
	}

	/// <summary>
	/// The camera takes t's pose; the orbit starts from there.
	/// </summary>
	public void resetTo (Transform t)
	{
		transform.position = t.position;
		transform.rotation = t.rotation;
		dragging = false;
	}

	public void manualUpdate ()
	{
		if (!isEnabled || !Input.GetMouseButton (0)) {
			dragging = false;
			return;
		}
		Vector3 mouse = Input.mousePosition;
		if (dragging && mouse != lastMouse) {
			Vector3 delta = mouse - lastMouse;
			Vector3 offset = transform.position - target.position;
			Quaternion turn = Quaternion.AngleAxis (delta.x * degreesPerPixel, Vector3.up) * Quaternion.AngleAxis (-delta.y * degreesPerPixel, transform.right);
			transform.position = target.position + turn * offset;
			transform.LookAt (target.position);
			movedByUser = true;
		}
		lastMouse = mouse;
		dragging = true;
	}
}
