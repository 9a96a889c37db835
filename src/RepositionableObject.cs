/*
 * Returns a physics object to its starting pose after a tagged collider hits it. The hitter
 * becomes the target, and once the object is off-screen and far enough from it, the velocities are
 * cleared and the pose restored. The Collisioned and HideWhenSoFar flags tell
 * InteractiveObjectsManager whether to deactivate the object or only hide its meshes.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(Rigidbody))]
public class RepositionableObject : MonoBehaviour
{

	#region Fields
	[SerializeField]
	List<string> tags;
	Vector3 initialPos;
	Quaternion initialRot;
	Transform target;

	Rigidbody rigidbody;
	int respositionedTimes;
	[SerializeField]
	float distanceToReset = 100;
	bool collisioned;
	[SerializeField]
	bool hideWhenSoFar = true;
	#endregion

	#region Properties
	public int RespositionedTimes {
		get {
			return respositionedTimes;
		}
	}

	public bool Collisioned {
		get {
			return collisioned;
		}
	}
	public bool HideWhenSoFar {
		get {
			return hideWhenSoFar;
		}
	}
	#endregion

	#region MonoBehaviours Methods
	void Awake ()
	{
		collisioned = false;
		respositionedTimes = 0;
		initialPos = transform.position;
		initialRot = transform.rotation;
		rigidbody = GetComponent<Rigidbody> ();
		rigidbody.velocity = Vector3.zero;
	}

	void Update ()
	{
		// With distanceToReset at 100, an off-screen object at least 100 units from its target
		// resets; an object on screen never resets.
		if (target != null && !isSeenByMainCamera () && Vector3.Distance (transform.position, target.position) >= distanceToReset) {
			reset ();
		}
	}

	void OnCollisionEnter (Collision col)
	{
		// An empty tag list means no collision ever marks the object.
		if (tags.Count > 0 && tags.Contains (col.gameObject.tag)) {
			collisioned = true;
			target = col.transform;
		}

	}
	#endregion

	#region Functions
	void reset ()
	{
		
		collisioned = false;
		respositionedTimes++;
		target = null;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.rotation = initialRot;
		transform.position = initialPos;
		showMesh ();
	}

	bool isSeenByMainCamera ()
	{
		Vector3 viewPos = Camera.main.WorldToViewportPoint (transform.position);
		// Viewport x and y within [0,1] mean the point is inside the frame; z > 0 excludes points
		// behind the camera.
		return (viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1 && viewPos.z > 0);
	}

    public bool isSeenByMainCamAndIsInDistanceFromTarget(Transform tempTarget,float maxDistance,float minDistance)
    {
       // An object within minDistance counts whether or not it is seen; otherwise it must be on
       // screen and within maxDistance.
       return  (Vector3.Distance(transform.position, tempTarget.position) <= minDistance) || (isSeenByMainCamera () && Vector3.Distance(transform.position, tempTarget.position) <= maxDistance);
    }

	public void showMesh (bool show = true)
	{
		MeshRenderer mr = transform.GetComponent<MeshRenderer> ();
		if (mr != null) {
			mr.enabled = show;
		}
		foreach (Transform t in transform) {

			mr = t.GetComponent<MeshRenderer> ();
			if (mr != null) {
				mr.enabled = show;
			}
		}
	}
	#endregion
}
