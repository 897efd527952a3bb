/*
 * Causes of an Mp change; Unknown is zero, the default value.
 */
namespace Common.Types
{
	public enum ChangeMpReason
	{
		Unknown,
		Init,
		ChangeTurn,
		ActiveSkill,
		RageMode,
		AliveMonsterBonus,
		SlingAction,
	}
}
