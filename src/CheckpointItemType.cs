/// <summary>
/// The kinds of checkpoint item; Checkpoint is the only value.
/// </summary>
public enum CheckpointItemType
{
	Checkpoint
}
