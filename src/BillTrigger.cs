using UnityEngine;

public class BillTrigger : MonoBehaviour {

	private Bill bill;

	public void Awake(){
		bill = GetComponentInParent<Bill> ();
	}
	public void OnTriggerEnter(Collider col){
		// The Player tag is checked on the collider's parent; a collider with no parent is ignored.
		if (col.gameObject.transform.parent && col.gameObject.transform.parent.tag.Equals ("Player") && bill) {
			bill.catchBill ();
		}
	}
}
