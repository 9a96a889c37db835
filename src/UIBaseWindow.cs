using UnityEngine;

/// <summary>
/// A window closes itself as the scene starts, unless it was opened first.
/// </summary>
public class UIBaseWindow : MonoBehaviour
{
	[SerializeField]
	ChangeIpBB changeIpBB = new ChangeIpBB ();
	bool isOpen;

	public bool IsOpen {
		get {
			return isOpen;
		}
	}

	public ChangeIpBB ChangeIpBB {
		get {
			return changeIpBB;
		}
	}

	public virtual void Awake ()
	{
		if (!isOpen) {
			close ();
		}
	}

	public virtual void Update ()
	{
	}

	public virtual void open ()
	{
		isOpen = true;
		gameObject.SetActive (true);
		doSomeThingWhenOpen ();
	}

	public virtual void close ()
	{
		isOpen = false;
		doSomeThingWhenClose ();
		gameObject.SetActive (false);
	}

	public virtual void doSomeThingWhenOpen ()
	{
	}

	public virtual void doSomeThingWhenClose ()
	{
	}
}
