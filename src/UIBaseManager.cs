/*
 * The lifecycle methods are empty virtual hooks. Update passes an Escape key press to
 * doActionWhenInputBackButtonIsPressed, which does nothing unless overridden, and open and close
 * skip a null window.
 */
using UnityEngine;

/// <summary>
/// Opens and closes windows; the back key runs doActionWhenInputBackButtonIsPressed.
/// </summary>
public class UIBaseManager : MonoBehaviour
{
	public virtual void Awake ()
	{
	}

	public virtual void OnEnable ()
	{
	}

	public virtual void OnDisable ()
	{
	}

	public virtual void OnDestroy ()
	{
	}

	public virtual void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			doActionWhenInputBackButtonIsPressed ();
		}
	}

	public virtual void doActionWhenInputBackButtonIsPressed ()
	{
	}

	public void open (UIBaseWindow window, params bool[] flags)
	{
		if (window) {
			window.open ();
		}
	}

	public void close (UIBaseWindow window, params bool[] flags)
	{
		if (window) {
			window.close ();
		}
	}
}
