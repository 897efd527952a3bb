/*
 * Values a skill tooltip can show, numbered from zero in declaration order with no explicit
 * values, so inserting or reordering members shifts the number of every later member. Count sits
 * mid-list with NumberTypeIndex after it, so it is not the number of members.
 */
namespace Common.Types
{
	public enum SkillTooltipType
	{
		ApplyMonsterIds,
		StringTypeIndex,
		CoolTimeTurn,
		UsingCost,
		SummonerDamage,
		MonsterDamage,
		PercentSummonerDamage,
		PercentMonsterDamage,
		SplashMonsterDamage,
		SplashSummonerDamage,
		Hp,
		Shield,
		ComboActionDamageRate,
		AdditionalComboActionDamageToMonster,
		AdditionalComboActionDamageToSummoner,
		SlingActionDamageRate,
		AdditionalSlingActionDamageToMonster,
		AdditionalSlingActionDamageToSummoner,
		NormalAttackDamageRate,
		AdditionalNormalAttackDamageToSummoner,
		AdditionalNormalAttackDamageToMonster,
		DamageReduceRate,
		MaxHitCount,
		Count,
		HitInterval,
		PushSpeed,
		Radius,
		AliveTurn,
		ShieldAliveTurn,
		AddNormalDamageRateWhenHit,
		MoveSpeedRate_Small,
		MoveSpeedRate_Medium,
		MoveSpeedRate_Large,
		HitCountDamageRate_Min,
		HitCountDamageRate_Rate,
		DampingSpeed,
		HpRate,
		NumberTypeIndex,
	}
}
