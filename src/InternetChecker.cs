using UnityEngine;
using System.Net.NetworkInformation;

public class InternetChecker : MonoBehaviour
{
	/// <summary>
	/// Whether this machine has a network connection.
	/// </summary>
	public bool IsconnectedToInternet {
		get {
			return NetworkInterface.GetIsNetworkAvailable ();
		}
	}
}
