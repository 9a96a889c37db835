/// <summary>
/// MENU and GAME are the lights a section shows: the garage the headlights, the city the back lights.
/// </summary>
public enum LightType
{
	FRONT,
	BACK,
	MENU = FRONT,
	GAME = BACK
}
