using UnityEngine;

public class MultiRaceManager : MonoBehaviour
{
	RaceManager currentRace = new RaceManager ();

	/// <summary>
	/// The race in progress, or the one to come.
	/// </summary>
	public RaceManager getCurrentRaceManager ()
	{
		return currentRace;
	}
}
