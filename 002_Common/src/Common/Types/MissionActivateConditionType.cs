/*
 * Conditions that activate a mission; Undefined is the zero default.
 */
namespace Common.Types
{
	public enum MissionActivateConditionType
	{
		Undefined,
		Level,
		BestMysticOrbLevel,
	}
}
