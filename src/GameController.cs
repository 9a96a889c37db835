using UnityEngine;

public class GameController : MonoBehaviour
{
	[SerializeField]
	GameObject player;

	public GameController Manager {
		get {
			return this;
		}
	}

	/// <summary>
	/// The player's car object.
	/// </summary>
	public GameObject Player {
		get {
			return player;
		}
	}
}
