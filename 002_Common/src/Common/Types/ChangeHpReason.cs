/*
 * Causes of an Hp change; Unknown is zero, the default value.
 */
namespace Common.Types
{
	public enum ChangeHpReason
	{
		Unknown,
		NormalHit,
		ActiveSkill,
		MonsterDied,
		Sync,
		TimeOver,
	}
}
