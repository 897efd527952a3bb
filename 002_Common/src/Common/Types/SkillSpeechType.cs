/*
 * Skill speech modes; None is zero and Both is three.
 */
namespace Common.Types
{
	public enum SkillSpeechType
	{
		None,
		Active,
		Attack,
		Both,
	}
}
