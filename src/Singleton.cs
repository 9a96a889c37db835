using UnityEngine;
using System.Linq;

/// <summary>
/// Instance is the scene's one T; when the scene has none, a new object named after T holds it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectsOfType<T> ().FirstOrDefault ();
			}
			if (instance == null) {
				instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			}
			return instance;
		}
	}
}
