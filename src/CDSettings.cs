/// <summary>
/// Holds string keys for the stored control choice, speed unit, ABS/ESP/TCS toggles and distance
/// traveled, plus fixed bill amounts for watching a video and painting a car.
/// </summary>
public class CDSettings : GameSettings {
	public const string PP_SELECTED_CONTROL = "pp_selected_control";
	public const string PP_SELECTED_SPEED_UNIT = "pp_speed_unit";
	public const string PP_ABS_ACTIVE = "pp_abs_active";
	public const string PP_ESP_ACTIVE = "pp_esp_active";
	public const string PP_TCS_ACTIVE = "pp_tcs_active";
	public const string PP_DISTANCE_TRAVELED = "pp_distance_traveled";

	public const int BILLS_REWARD_FOR_WATCHING_VIDEO = 100;
	public const int PAINT_CAR_PRICE = 500;
}
