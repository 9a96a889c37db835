/*
 * Sets up a player car for the current game section. In the main menu it becomes kinematic, using
 * its perfect collider and the garage cubemap; elsewhere it uses its driving collider and the city
 * cubemap. It also turns a camera motion-blur effect on above a speed, switches lights, and
 * disables the listed scripts and wheels in one configured section.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCar : MonoBehaviour
{
	public const string DRIVING_COLLIDER_NAME = "Collider";
	public const string PERFECT_COLLIDER_NAME = "Body";
	public const string CUBEMAP_GAMEOBJECT = "Prefab";
	#region Fields
	[SerializeField]
	Collider drivingCollider;
	[SerializeField]
	Collider perfectCollider;
	[SerializeField]
	Cubemap cityCubeMap;
	[SerializeField]
	Cubemap garageCubeMap;
	MeshRenderer carRenderer;
	[SerializeField]
	float velocityToActivateBlur = 65;
	[SerializeField]
	[Tooltip ("Scripts that will be disabled")]
	List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
	[Header ("Script to disabled in specific scene")]
	[SerializeField]
	[Tooltip ("Section where the scripts are disabled")]
	GameSection section = GameSection.NONE;
	List<CarLight> lights = new List<CarLight> ();
	#endregion

	#region Properties
	public Collider DrivingCollider {
		get {
			return drivingCollider;
		}
	}

	public Collider PerfectCollider {
		get {
			return perfectCollider;
		}
	}
	#endregion

	#region Mono
	public void Awake ()
	{

		// Overrides whatever value the inspector set, so blur always starts above 95 km/h.
		velocityToActivateBlur = 95;

		disabledScriptsInScene ();
		lights.AddRange (GetComponentsInChildren<CarLight> (true));

		// The fallback lookup scans only direct children by name. If several match, the last one
		// wins, and a match without a MeshCollider leaves the field null.
		if (!drivingCollider) {
			foreach (Transform t in transform) {
				if (t.name == PlayerCar.DRIVING_COLLIDER_NAME) {
					drivingCollider = t.gameObject.GetComponent<MeshCollider> ();
				}
			}
		}
		if (!perfectCollider) {
			foreach (Transform t in transform) {
				if (t.name == PlayerCar.PERFECT_COLLIDER_NAME) {
					perfectCollider = t.gameObject.GetComponent<MeshCollider> ();
				}
			}
		}

		GameSection currentSection = Singleton<BaseGameScreenController>.Instance.Section;

		if (currentSection == GameSection.MAIN_MENU) {
			drivingCollider.enabled = false;
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			perfectCollider.enabled = true;
			ChangeCubeMap (true);
		} else {
			// Outside the menu, the Rigidbody's kinematic flag is left unchanged.
			drivingCollider.enabled = true;
			perfectCollider.enabled = false;
			ChangeCubeMap (false);
		}
	}

	public void Update ()
	{
		// Speed is rounded to whole km/h. A speed of 26.5 gives 95.4, which rounds to 95 and does
		// not exceed 95, while 26.7 gives 96 and turns blur on.
		float kmh = Mathf.Round (GetComponent<Rigidbody> ().velocity.magnitude * 3.6f);
		if (kmh > velocityToActivateBlur && Camera.main.GetComponent<AmplifyMotionEffect> ()) {
			Camera.main.GetComponent<AmplifyMotionEffect> ().enabled = true;
		} else if (Camera.main.GetComponent<AmplifyMotionEffect> ()) {
			Camera.main.GetComponent<AmplifyMotionEffect> ().enabled = false;
		}
	}
	#endregion

	#region Methods
	void disabledScriptsInScene ()
	{
		GameSection currentSection = Singleton<BaseGameScreenController>.Instance.Section;
		foreach (MonoBehaviour monobehaviour in scripts) {

			// Scripts and wheels stay enabled in every section except the configured one. With the
			// default NONE, they are disabled only if the current section is NONE.
			monobehaviour.enabled = currentSection != section;
		}
		Wheel[] wheels = GetComponentsInChildren<Wheel> (true);
		foreach (Wheel wheel in wheels) {
			wheel.enabled = currentSection != section;
		}
	}

	public void showLight (bool show, LightType type)
	{
		foreach (CarLight carLight in lights) {
			// Lights of the given type get show and all other lights get the opposite, so (true,
			// FRONT) turns fronts on and backs off.
			carLight.show (carLight.Type == type ? show : !show);
		}
	}

	public void showAllLight (bool show)
	{
		foreach (CarLight carLight in lights) {
			carLight.show (show);
		}
	}

	public void enablePerfectColliderDisableDriving ()
	{
		drivingCollider.enabled = false;
		GetComponent<Rigidbody> ().isKinematic = true;
		perfectCollider.enabled = true;
	}

	public void enableDrivingColliderDisablePerfect ()
	{
		drivingCollider.enabled = true;
		perfectCollider.enabled = false;
		GetComponent<Rigidbody> ().isKinematic = false;
	}

	public void ChangeCubeMap (bool isInGarage = false)
	{
		// The renderer is found lazily, on the Body grandchild under the child named by
		// CUBEMAP_GAMEOBJECT, and then cached.
		if (carRenderer == null) {
			foreach (Transform t in transform) {
				if (t.name == PlayerCar.CUBEMAP_GAMEOBJECT) {
					foreach (Transform t2 in t.transform) {
						if (t2.name == PlayerCar.PERFECT_COLLIDER_NAME) {
							carRenderer = t2.gameObject.GetComponent<MeshRenderer> ();
						}
					}
				}
			}
		}

		// Renderer.materials returns this renderer's own material instances, so shared materials
		// are not changed.
		foreach (Material m in carRenderer.materials) {
			m.SetTexture ("_Cube", isInGarage ? garageCubeMap : cityCubeMap);
		}
	}

	#endregion
}
