public enum SpeedUnit
{
	KMH,
	MPH
}
