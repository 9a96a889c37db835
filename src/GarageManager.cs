using UnityEngine;

/// <summary>
/// Holds the player's car where it stands while in the garage, and sends it to the city.
/// </summary>
public class GarageManager : MonoBehaviour
{
	void Start ()
	{
		Transform car = Singleton<CurrentPlayerSelector>.Instance.Selected.transform;
		Singleton<StopCarControllerInitializer>.Instance.enabledStopController (car.position, car.rotation);
		// In the garage the car rests kinematic on its detailed body collider, as PlayerCar sets it.
		car.GetComponent<PlayerCar> ().enablePerfectColliderDisableDriving ();
	}

	public void exitGarage ()
	{
		Singleton<BaseGameScreenController>.Instance.Section = GameSection.GAME;
		PlayerCar car = Singleton<CurrentPlayerSelector>.Instance.Selected.GetComponent<PlayerCar> ();
		car.enableDrivingColliderDisablePerfect ();
		car.showLight (true, LightType.BACK);
		Singleton<StopCarControllerInitializer>.Instance.disabledStopController (true);
	}
}
