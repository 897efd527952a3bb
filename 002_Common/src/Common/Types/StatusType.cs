/*
 * Stat kinds for damage, speed and damping modifiers; None is -1, so NormalDamageRate is zero and
 * later members count up from it in declaration order.
 */
namespace Common.Types
{
	public enum StatusType
	{
		None = -1,
		NormalDamageRate,
		ComboDamageToSummoner,
		ComboDamageToMonster,
		ComboDamageRate,
		SlingActionDamageToSummoner,
		SlingActionDamageToMonster,
		SlingActionDamageRate,
		HitDamping,
		SpeedRate,
		ElementSkillDamageRate,
		MaxHp,
		EnemyHitDamping,
		AddNormalDamageToSummoner,
		AddNormalDamageToMonster,
		DamageReduceRate,
		StageDamageReduceRate,
		BackAttackDamageRate,
		BackAttackDamage,
		MaxDamping,
		MinDamping,
		MovingSpeedRate,
		BetrayComboAction,
	}
}
