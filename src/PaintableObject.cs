using UnityEngine;

/// <summary>
/// A paintable part of a car; its renderer's material colour is the paint.
/// </summary>
public class PaintableObject : MonoBehaviour
{
	[SerializeField]
	PaintableObjectType type;
	bool hasFactoryColor;
	Color factoryColor;

	public PaintableObjectType Type {
		get {
			return type;
		}
	}

	/// <summary>
	/// The colour the part had before it was first painted.
	/// </summary>
	public Color FactoryColor {
		get {
			captureFactoryColor ();
			return factoryColor;
		}
	}

	public Color Color {
		get {
			return GetComponent<MeshRenderer> ().material.color;
		}
		set {
			// The factory colour is taken before the first paint covers it.
			captureFactoryColor ();
			GetComponent<MeshRenderer> ().material.color = value;
		}
	}

	void captureFactoryColor ()
	{
		if (!hasFactoryColor) {
			factoryColor = GetComponent<MeshRenderer> ().material.color;
			hasFactoryColor = true;
		}
	}
}
