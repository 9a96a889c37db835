/*
 * On open, the saved control and speed unit are read as ints and the matching buttons marked.
 * setControl and setSpeedUnitButton mark only the pressed button and save nothing themselves;
 * inactive buttons are included.
 */
using UnityEngine;

/// <summary>
/// The settings window: the pressed control and speed-unit buttons are marked selected.
/// </summary>
public class SettingsWin : UIBaseWindow
{
	public override void doSomeThingWhenOpen ()
	{
		// A missing key reads as 0, which gives BUTTONS and KMH.
		ControlType control = (ControlType)PlayerPrefs.GetInt (CDSettings.PP_SELECTED_CONTROL);
		foreach (BtnSetControl b in GetComponentsInChildren<BtnSetControl> (true)) {
			b.select (b.Control == control);
		}
		SpeedUnit unit = (SpeedUnit)PlayerPrefs.GetInt (CDSettings.PP_SELECTED_SPEED_UNIT);
		foreach (BtnSetSpeedUnit b in GetComponentsInChildren<BtnSetSpeedUnit> (true)) {
			b.select (b.Unit == unit);
		}
	}

	public void setControl (BtnSetControl button)
	{
		foreach (BtnSetControl b in GetComponentsInChildren<BtnSetControl> (true)) {
			b.select (b == button);
		}
	}

	public void setSpeedUnitButton (BtnSetSpeedUnit button)
	{
		foreach (BtnSetSpeedUnit b in GetComponentsInChildren<BtnSetSpeedUnit> (true)) {
			b.select (b == button);
		}
	}
}
