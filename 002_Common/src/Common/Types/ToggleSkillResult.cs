/*
 * Outcomes of toggling a skill; Error is fixed at 999, apart from the rest.
 */
namespace Common.Types
{
	public enum ToggleSkillResult
	{
		Select,
		Deselect,
		Instant,
		Not_Enough_Mana,
		Locked,
		All_Alive,
		Buff_MaxStack,
		Not_Enough_AliveCount,
		Already_Trap_Installed,
		Sealed,
		Error = 999,
	}
}
