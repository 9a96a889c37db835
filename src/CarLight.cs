/*
 * Switches a car light's Light and LensFlare on or off, and picks its starting state from the
 * current game section and its front or back type.
 */
using UnityEngine;

public class CarLight : MonoBehaviour
{
	#region Fields
	[SerializeField]
	LightType type;
	Light carLight;
	LensFlare lensflare;
	#endregion

	#region Properties
	public LightType Type {
		get {
			return type;
		}
	}
	#endregion

	#region MonoBehaviour functions
	void Awake ()
	{

		GameSection section = Singleton<BaseGameScreenController>.Instance.Section;
		if (GetComponent<Light> ()) {
			carLight = GetComponent<Light> ();
		}
		if (GetComponent<LensFlare> ()) {
			lensflare = GetComponent<LensFlare> ();
		}

		// In GAME only back lights stay on, in MAIN_MENU only front lights, and any other section
		// starts with all lights off.
		switch (section) {
		case GameSection.GAME:
			show (type == LightType.BACK);
			break;
		case GameSection.MAIN_MENU:
			show (type == LightType.FRONT);
			break;
		default:
			show (false);
			break;
		}
	}
	#endregion

	public void show (bool show = true)
	{
		// A missing component is skipped.
		if (lensflare) {
			lensflare.enabled = show;
		}
		if (carLight) {
			carLight.enabled = show;
		}

	}
}
