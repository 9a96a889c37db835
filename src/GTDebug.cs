using UnityEngine;

/// <summary>
/// The game's log; each line goes through Debug when either flag asks for it.
/// </summary>
public static class GTDebug
{
	public static void log (string message, bool inEditor = true, bool inDevice = true)
	{
		if (inEditor || inDevice) {
			Debug.Log (message);
		}
	}

	public static void logWarning (string message, bool inEditor = true, bool inDevice = true)
	{
		if (inEditor || inDevice) {
			Debug.LogWarning (message);
		}
	}

	public static void logError (string message, bool inEditor = true, bool inDevice = true)
	{
		if (inEditor || inDevice) {
			Debug.LogError (message);
		}
	}

	public static void logErrorAlways (string message, bool inEditor = true, bool inDevice = true)
	{
		Debug.LogError (message);
	}
}
