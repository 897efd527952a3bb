/*
 * Status kinds for hp and damage values; Undefined is the zero default.
 */
namespace Common.Types
{
	public enum ControllableStatusType
	{
		Undefined,
		SummonerHp,
		MonsterHp,
		MinionHp,
		NormalHitDamage,
		ComboActionDamage,
		SlingActionDamage,
		SkillDamage,
		SummonerActionDamage,
	}
}
