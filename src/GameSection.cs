/// <summary>
/// Game sections; the scene's screen controller starts in MAIN_MENU.
/// </summary>
public enum GameSection
{
	NONE,
	MAIN_MENU,
	GAME
}
