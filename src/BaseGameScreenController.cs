using UnityEngine;

/// <summary>
/// Holds the section of the loaded scene (set per scene).
/// </summary>
public class BaseGameScreenController : MonoBehaviour
{
	[SerializeField]
	GameSection section = GameSection.NONE;

	public GameSection Section {
		get {
			return section;
		}
		set {
			section = value;
		}
	}
}
