/*
 * Maps each sound effect to a fixed string identifier: engine and transmission sounds, braking,
 * skid, crash, scrape, ABS, shift and wind effects, and a money pickup sound.
 */
using UnityEngine;

public class CDSoundIDs
{
	public const string FX_ENGINE_THROTTLE = "bsi_000300";
	public const string FX_ENGINE_NO_THROTTLE = "bsi_000301";

	public const string FX_START_ENGINE = "bsi_000302";
	public const string FX_TRANSMISSION = "bsi_000303";
	public const string FX_BRAKE_NOISE = "bsi_000304";
	public const string FX_SKID = "bsi_000305";
	public const string FX_CRASH_HI_SPEED = "bsi_000306";
	public const string FX_CRASH_LOW_SPEED = "bsi_000307";
	public const string FX_SCRAPE_NOISE = "bsi_000308";
	public const string FX_ABS_TRIGGER = "bsi_000309";
	public const string FX_SHIFT_TRIGGER = "bsi_000310";
	public const string FX_WIND = "bsi_000311";

	/// <summary>
	/// There is one rolling-noise identifier per ground surface: sand, grass and offroad.
	/// </summary>
	public const string FX_ROLLING_NOISE_SAND = "bsi_000312";
	public const string FX_ROLLING_NOISE_GRASS = "bsi_000313";
	public const string FX_ROLLING_NOISE_OFFROAD = "bsi_000314";
	public const string FX_GET_MONEY = "bsi_000400";
}
