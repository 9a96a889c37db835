using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tap on the object's Button runs press(), which runs doPress().
/// </summary>
[RequireComponent (typeof(Button))]
public class UIBaseButton : MonoBehaviour
{
	protected Button button;

	public virtual void Awake ()
	{
		button = GetComponent<Button> ();
		if (button) {
			button.onClick.AddListener (press);
		}
	}

	public virtual void Update ()
	{
	}

	public void press ()
	{
		doPress ();
	}

	protected virtual void doPress ()
	{
	}
}
