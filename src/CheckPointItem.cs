/*
 * ItemBase drops an object onto a surface found by a sphere cast, and CheckPointItem adds
 * checkpoint time, bonus and type.
 */
using UnityEngine;

public class ItemBase : MonoBehaviour
{
	float ColliRadius = 0.2f;

	public void AlignToTerrain()
	{
		CastToCollider(transform.position, Vector3.down, 0, 0);
	}
	
	/// <summary>
	/// A maxDistance of zero or less casts without limit. A hit puts the object 0.5 above the
	/// contact; on a miss it moves minDistance along the ray if that is positive, otherwise it
	/// stays put.
	/// </summary>
	public void CastToCollider(Vector3 fromPos, Vector3 forward, float minDistance, float maxDistance)
	{
		RaycastHit hit;
		Ray ray = new Ray(fromPos, forward);
		bool bResult = false;
		if(maxDistance > 0){
			bResult = Physics.SphereCast(ray, ColliRadius, out hit, maxDistance);
		}else{
			bResult = Physics.SphereCast(ray, ColliRadius, out hit);
		}
		if(bResult)
		{
			transform.position = hit.point;
			transform.position += Vector3.up.normalized * 0.5f;
		}else if(minDistance > 0){
			transform.position = fromPos + forward.normalized * minDistance;
			transform.position += Vector3.up.normalized * 0.5f;
		}
	}
}



public class CheckPointItem : ItemBase
{
    [HideInInspector] public float CheckpointTime;

    public float CheckpointBonus = 200;
    public CheckpointItemType ItemType = CheckpointItemType.Checkpoint;
}
