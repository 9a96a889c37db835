/*
 * Shows or hides the crosshair image by switching its object on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Painter : MonoBehaviour
{
	[SerializeField]
	Image crossHair;

	public void enabledCrossHair ()
	{
		crossHair.gameObject.SetActive (true);
	}

	public void disabledCrossHair ()
	{
		crossHair.gameObject.SetActive (false);
	}
}
