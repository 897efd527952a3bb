/// <summary>
/// Enumerates seven game contexts. Lobby is 0, the default.
/// </summary>
public enum GameContextType
{
	Lobby,
	Loading,
	MatchGame,
	SingleMatchGame,
	SingleArenaGame,
	TestGame,
	TestReplay
}
