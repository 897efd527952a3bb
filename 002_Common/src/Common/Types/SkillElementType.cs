/*
 * Skill elements; None is -1, leaving Lightning as zero and the default.
 */
namespace Common.Types
{
	public enum SkillElementType
	{
		None = -1,
		Lightning,
	}
}
