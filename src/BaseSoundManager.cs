using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the clips registered by id (each clip is named after its id) through the object's
/// AudioSource.
/// </summary>
[RequireComponent (typeof(AudioSource))]
public class BaseSoundManager : MonoBehaviour
{
	[SerializeField]
	List<AudioClip> clips = new List<AudioClip> ();

	public void play (string id)
	{
		AudioClip clip = clips.Find (c => c.name == id);
		if (clip == null) {
			GTDebug.logWarning ("Sound not registered: " + id);
			return;
		}
		GetComponent<AudioSource> ().PlayOneShot (clip);
	}
}
