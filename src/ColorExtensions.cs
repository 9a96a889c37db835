using UnityEngine;

public static class ColorExtensions
{
	/// <summary>
	/// The colour in its matte form: a third of the way to its grey.
	/// </summary>
	public static Color GetMatte (this Color c)
	{
		float grey = c.r * 0.3f + c.g * 0.59f + c.b * 0.11f;
		return new Color (Mathf.Lerp (c.r, grey, 0.33f), Mathf.Lerp (c.g, grey, 0.33f), Mathf.Lerp (c.b, grey, 0.33f), c.a);
	}
}
