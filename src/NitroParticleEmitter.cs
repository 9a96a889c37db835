/*
 * Turns all child ellipsoid particle emitters on or off together, and keeps the last state so
 * Nitro can check it.
 */
using UnityEngine;
public class NitroParticleEmitter : MonoBehaviour
{
	ParticleEmitter[] NitroEmitters;
	bool isEmitted;

	public bool IsEmitted {
		get {
			return isEmitted;
		}
	}

	void Awake ()
	{
		NitroEmitters = GetComponentsInChildren<EllipsoidParticleEmitter> ();
		// With fewer than two emitters found, only an error is logged and the initial switch-off
		// is skipped.
		if (NitroEmitters.Length < 2) {
			GTDebug.logError ("must have two emitters", true, true);
		} else {
			emit (false);
		}
	}

	public void emit (bool show = true)
	{
		foreach (ParticleEmitter part in NitroEmitters) {
			part.emit = show;
		}
		isEmitted = show;
	}
}
