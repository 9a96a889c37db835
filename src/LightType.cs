public enum LightType
{
	FRONT,
	BACK,
	MENU,
	GAME
}
