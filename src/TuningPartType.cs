public enum TuningPartType
{
	Spoiler,
	Mask,
	Roof,
	all
}
