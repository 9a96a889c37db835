/// <summary>
/// Control schemes, stored in PlayerPrefs as their int values 0 to 2.
/// </summary>
public enum ControlType
{
	BUTTONS,
	TILT,
	STEERING_WHEEL
}
