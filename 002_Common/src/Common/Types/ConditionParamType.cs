/*
 * Condition parameter kinds, numbered from zero in declaration order with None at zero, so
 * inserting or reordering members changes the value of every later member.
 */
namespace Common.Types
{
	public enum ConditionParamType
	{
		None,
		Count,
		Index,
		StepIndex,
		Id,
		Team,
		Damage,
		Locale,
		Time,
		DelayTime,
		DelayTurn,
		Additional,
		Enable,
		TargetId,
		TargetActorId,
		TargetDamage,
		LocaleKey,
		Number,
		DetachType,
		ClearTime,
		Option0,
		ConditionParamInt2,
		GetInt,
		GetNum,
		GetFloat,
		GetString,
		GetTime,
		GetOption,
		GetRetry,
	}
}
