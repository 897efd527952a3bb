/*
 * Kinds of skill result entries; Attack is zero and the default.
 */
namespace Common.Types
{
	public enum SkillResultParameterType
	{
		Attack,
		Damage,
		HpDelta,
		Shield,
		Buff,
		LockOnTarget,
		EndFrame,
		Marking,
		Arrive,
		SkillEnd,
		MissileActivate,
	}
}
