using UnityEngine;

/// <summary>
/// In the city the chase camera keeps the main camera behind the player's car, at the custom
/// distance times the multiplier, looking at it.
/// </summary>
public class CarCamerasController : MonoBehaviour
{
	[SerializeField]
	float customCarDistance = 6f;
	[SerializeField]
	float customCameraMultiplicator = 1f;

	public void setCustomCarDistance (float distance)
	{
		customCarDistance = distance;
	}

	public void setCustomCameraMultiplicator (float multiplicator)
	{
		customCameraMultiplicator = multiplicator;
	}

	void LateUpdate ()
	{
		GameObject player = Singleton<GameController>.Instance.Manager.Player;
		if (Singleton<BaseGameScreenController>.Instance.Section != GameSection.GAME || player == null || Camera.main == null) {
			return;
		}
		Transform car = player.transform;
		Camera.main.transform.position = car.position - car.forward * customCarDistance * customCameraMultiplicator;
		Camera.main.transform.LookAt (car.position);
	}
}
