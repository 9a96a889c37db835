using UnityEngine;

public class UIController : MonoBehaviour
{
	[SerializeField]
	UIBaseManager manager;

	/// <summary>
	/// The scene's UI manager.
	/// </summary>
	public UIBaseManager Manager {
		get {
			return manager;
		}
	}
}
