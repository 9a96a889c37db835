using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The decal window's manager; while the decal window is open the player orbits and zooms around
/// the car.
/// </summary>
public class UICarVynilManager : UIBaseManager
{
	[SerializeField]
	HSVPicker picker;
	[SerializeField]
	CameraManager cameraManager;
	[SerializeField]
	CarVynilWin decalWin;
	[SerializeField]
	List<UIBaseWindow> decalWindows = new List<UIBaseWindow> ();

	public HSVPicker Picker {
		get {
			return picker;
		}
	}

	public CameraManager CameraManager {
		get {
			return cameraManager;
		}
	}

	public override void Update ()
	{
		base.Update ();
		if (decalWin && decalWin.IsOpen) {
			cameraManager.updateCameras ();
		}
	}

	public void resetDecalWindows ()
	{
		closeActualWin ();
	}

	public void closeActualWin ()
	{
		foreach (UIBaseWindow win in decalWindows) {
			if (win.IsOpen) {
				close (win);
			}
		}
	}

	public void offCarLights ()
	{
		PlayerCar car = Singleton<CurrentPlayerSelector>.Instance.Selected.GetComponent<PlayerCar> ();
		if (car) {
			car.showAllLight (false);
		}
	}

	/// <summary>
	/// The lights of the section come back: the front ones in the garage, the back ones in the city.
	/// </summary>
	public void onCarLights ()
	{
		PlayerCar car = Singleton<CurrentPlayerSelector>.Instance.Selected.GetComponent<PlayerCar> ();
		if (car) {
			bool garage = Singleton<BaseGameScreenController>.Instance.Section == GameSection.MAIN_MENU;
			car.showLight (true, garage ? LightType.FRONT : LightType.BACK);
		}
	}

	public void enaableOrbitCam ()
	{
		cameraManager.enaableOrbitCam ();
	}
}
