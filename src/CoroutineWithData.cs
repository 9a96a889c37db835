using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a coroutine on its owner; coroutine ends when it ends and result is the last value it
/// yielded.
/// </summary>
public class CoroutineWithData
{
	IEnumerator target;

	public Coroutine coroutine { get; private set; }

	public object result;

	public CoroutineWithData (MonoBehaviour owner, IEnumerator target)
	{
		this.target = target;
		coroutine = owner.StartCoroutine (run ());
	}

	IEnumerator run ()
	{
		while (target.MoveNext ()) {
			result = target.Current;
			yield return result;
		}
	}
}
