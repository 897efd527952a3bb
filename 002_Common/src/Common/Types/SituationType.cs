/*
 * Situation kinds; Undefined is the zero default.
 */
namespace Common.Types
{
	public enum SituationType
	{
		Undefined,
		FirstSkillMarking,
	}
}
