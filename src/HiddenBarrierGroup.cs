using UnityEngine;
using System.Collections.Generic;

public class HiddenBarrierGroup : MonoBehaviour {

	[SerializeField]
	List<GameObject> barrierToHidden = new List<GameObject>();
	private void OnTriggerEnter(Collider other) {
		// Only colliders whose parent is tagged Player hide the barriers.
		if(other.transform.parent && other.transform.parent.tag == "Player") {
			foreach(GameObject hObject in barrierToHidden) {
				// Destroyed entries are skipped.
				if (hObject != null) {
					hObject.SetActive (false);
				}
			}
		}
	}
}
