using UnityEngine;

/// <summary>
/// The car's skin: its material in a gloss or matte form.
/// </summary>
public class SkinnableObject : MonoBehaviour
{
	float matte;

	/// <summary>
	/// Above zero when the skin is matte.
	/// </summary>
	public float isMatte ()
	{
		return matte;
	}

	public void loadShader (bool matte, float amount)
	{
		this.matte = matte ? amount : 0f;
		GetComponent<MeshRenderer> ().material.name = matte ? "Matte" : "Gloss";
	}
}
