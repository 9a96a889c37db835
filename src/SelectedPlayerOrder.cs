using UnityEngine;

/// <summary>
/// Marks the car the player has selected.
/// </summary>
public class SelectedPlayerOrder : MonoBehaviour
{
}
