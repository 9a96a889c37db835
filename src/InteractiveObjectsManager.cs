/*
 * After each frame's updates, shows or hides each RepositionableObject found at startup, based on
 * its distance from the player and whether the camera sees it.
 */
using UnityEngine;

public class InteractiveObjectsManager : MonoBehaviour
{
	RepositionableObject[] objects;
	Transform player;
	public float minDistance = 50;
	public float maxDistance = 300;

    void Awake ()
	{
        objects = FindObjectsOfType<RepositionableObject>();
        player = Singleton<GameController>.Instance.Manager.Player.transform;
	}

    void LateUpdate()
    {
		
        foreach (RepositionableObject o in objects) {
			// Deactivating an object stops its Update, so collided objects only hide their meshes
			// and can still reset themselves.
			if (o.HideWhenSoFar && !o.Collisioned)
			{
				o.gameObject.SetActive(o.isSeenByMainCamAndIsInDistanceFromTarget(player, maxDistance, minDistance));
			}else{
	            o.showMesh(o.isSeenByMainCamAndIsInDistanceFromTarget(player,maxDistance, minDistance));
			}
        }
    }
}
