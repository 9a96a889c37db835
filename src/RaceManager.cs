/// <summary>
/// A race; IsRaceStarted stays false until the race starts.
/// </summary>
public class RaceManager
{
	public bool IsRaceStarted { get; set; }
}
