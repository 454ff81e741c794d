/// <summary>
/// Event ids that PlayerControllerGDC and RedPlanetController dispatch, on the EventTypes numbering.
/// </summary>
public static class EventKey {
	public const int GAME_OVER = (int)EventTypes.LEVELFAILED;
	public const int EDIT_LIMITED_JUMPS = (int)EventTypes.JUMPSLEFT;
	public const int UPDATE_COUNTER_MESSAGE = (int)EventTypes.TIMELEFT;
}
