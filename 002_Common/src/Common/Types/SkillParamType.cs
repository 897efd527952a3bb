/*
 * Skill parameter kinds; None is -1, so Damage is zero.
 */
namespace Common.Types
{
	public enum SkillParamType
	{
		None = -1,
		Damage,
		SubDamage,
		DamageRate,
		Hp,
		Shield,
		HpRate,
	}
}
