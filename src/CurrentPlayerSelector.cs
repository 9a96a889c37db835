/*
 * Exposes the selected SelectedPlayerOrder set in the scene; nothing here changes it.
 */
using UnityEngine;

public class CurrentPlayerSelector : MonoBehaviour
{
	[SerializeField]
	SelectedPlayerOrder selected;

	public SelectedPlayerOrder Selected {
		get {
			return selected;
		}
	}
}
