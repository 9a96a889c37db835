/*
 * Gives the mesh a random opaque colour in Awake, passed through GetMatte; objects without a
 * MeshRenderer are left alone.
 */
using UnityEngine;

public class RandomMeshColor : MonoBehaviour
{
	void Awake()
	{
	    if (GetComponent<MeshRenderer>())
	    {
	        Color newColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
	        GetComponent<MeshRenderer>().material.color = newColor.GetMatte();
	    }
	}
}
