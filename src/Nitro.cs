/*
 * Drives a car's nitro boost. While it is enabled and the car is above a speed threshold, it
 * pushes the Rigidbody forward, drains the tank and shows the emitters, and once disabled it
 * slowly recharges. The threshold and the recharge rate switch between race and open-world values
 * each frame, based on the current race manager's started flag. Callers turn it on through
 * activateNitro, and it turns itself off when the tank empties or the speed drops.
 */
using UnityEngine;
using UnityEngine.UI;

public class Nitro : MonoBehaviour
{
	#region  Fields
	[SerializeField]
	[Tooltip("Min Velocity(In KM/H) to Activate the nitro in the Open Wolrd")]
	float minVelocityToActiveNitroInOpenWorld = 20;
	[SerializeField]
	[Tooltip("Min Velocity(In KM/H) to Activate the nitro in Race")]
	float minVelocityToActiveNitroInRace = 120;
	[Tooltip("Tank capacity")]
	[SerializeField]float nitroLevel = 4.5f;
	[SerializeField]
	[Tooltip("Coefficient to determine the speed at which the nitro is spent")]
	float nitroBalance = 0.65f; //[0,1]
	[SerializeField]
	[Tooltip("Coefficient to determine the rate applied to the car")]
	float nitroCoiffeciency = 150;
	[SerializeField]
	[Range(0, 1)]
	[Tooltip("Percentage of the tank capacity in 100% applies speed nitro")]
	float burstPercent = 0.25f;
	[Tooltip("The nitro percentage coefficient applied once the burst finish")]
	[Range(0, 1)]
	[SerializeField]
	float withOutBurstCoefPercentValue = 0.4f;
	[SerializeField]
	[Tooltip("Divider for charging the nitro in the Race")]
	float nitroLeftRaceDivider = 12;
	[SerializeField]
	[Tooltip("Divider for charging the nitro in the open world")]
	float nitroLeftOpenWorld = 8;
	float nitroLeft;
	bool nitroEnable;

	float nitroCoefAux;
	float burstPercentValue;
	Drivetrain drive;

	NitroParticleEmitter nitroEmitter;

	bool inRace;
	#endregion
	#region properties
	public bool NitroEnable {
		get {
			return nitroEnable;
		}
	}

	public float NitroLevel {
		get {
			return nitroLevel;
		}
		set {
			nitroLevel = value;
		}
	}

	public float NitroLeft {
		get {
			return nitroLeft;
		}
	}
	#endregion

	#region Mono
	void Start ()
	{
		nitroLeft = NitroLevel;
		drive = GetComponent<Drivetrain> ();
		nitroEmitter = GetComponentInChildren<NitroParticleEmitter> ();
		// This is fixed at Start: 4.5 × (1 - 0.25) = 3.375, so the first quarter of the tank gives
		// full force and the rest gives less. Later changes to NitroLevel do not move this
		// threshold.
		burstPercentValue = nitroLevel * (1 - burstPercent);
		if (nitroEmitter) {
			nitroEmitter.emit (false);
		}
	}

	void Update ()
	{
		inRace = Singleton<MultiRaceManager>.Instance.getCurrentRaceManager ().IsRaceStarted;
		if (nitroEnable) {
			float kmh = Mathf.Abs (drive.velo) * 3.6f;
			float minVelocity = inRace ? minVelocityToActiveNitroInRace : minVelocityToActiveNitroInOpenWorld;
			if (NitroLeft > 0 && kmh >= minVelocity) {
				// Above the burst threshold the push uses the full 150; below it, 150 × 0.4 = 60.
				float valueToApply = nitroCoiffeciency * (NitroLeft >= burstPercentValue ? 1 : withOutBurstCoefPercentValue);
				// VelocityChange ignores mass; scaled by the frame's time, so the boost does not
				// depend on frame rate.
				GetComponent<Rigidbody> ().AddForce (GetComponent<Rigidbody> ().transform.forward * valueToApply * Mathf.Clamp01 (nitroBalance) * Time.deltaTime,ForceMode.VelocityChange);
				// Drain is 2 × balance per second: with 0.65 that is 1.3 per second, so a 4.5 tank
				// lasts about 3.5 s of boost.
				nitroLeft -= (Time.deltaTime * Mathf.Clamp01 (nitroBalance) * 2);
				drive.gear = 6;
				if (nitroEmitter && !nitroEmitter.IsEmitted) {
					nitroEmitter.emit (true);
				}
			} else {
				// An empty tank or too little speed ends the boost, and it must be activated
				// again.
				nitroEnable = false;
				if (nitroEmitter) {
					nitroEmitter.emit (false);
				}
			}
		} else {
			nitroEnable = false;
			float baseDivider = inRace ? nitroLeftRaceDivider : nitroLeftOpenWorld;
			if (nitroEmitter) {
				nitroEmitter.emit (false);
			}
			if (NitroLeft < NitroLevel) {
				// Refill is 1/divider per second, so an empty 4.5 tank takes 54 s to fill in a
				// race (divider 12) and 36 s in the open world (divider 8).
				nitroLeft += Time.deltaTime / baseDivider;
			}
		}
	}
	#endregion

	#region methods
	public bool activateNitro ()
	{
		if (!nitroEnable) {
			nitroEnable = true;
		}
		return nitroEnable;
	}

	public void deactivateNitro ()
	{
		nitroEnable = false;
	}

	public bool getCanEnableSlider ()
	{
		float kmh = Mathf.Abs (drive.velo) * 3.6f;
		return kmh >= (inRace ? minVelocityToActiveNitroInRace : minVelocityToActiveNitroInOpenWorld);
	}
	#endregion

}
