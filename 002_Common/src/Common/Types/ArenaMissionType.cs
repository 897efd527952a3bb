/*
 * Arena mission kinds, None first; each value follows its position.
 */
namespace Common.Types
{
	public enum ArenaMissionType
	{
		None,
		Tutorial,
		Free,
		Trial,
		Elite,
		OfficalEvent,
		InfinityBoss,
		UnlimitWinTurn,
		OUT,
	}
}
