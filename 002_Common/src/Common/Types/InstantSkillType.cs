/*
 * Target flags as distinct powers of two; None is 1, so zero matches no member.
 */
namespace Common.Types
{
	public enum InstantSkillType
	{
		None = 1,
		MyTeam_Summoner = 2,
		MyTeam_Monster = 4,
		Enemy_Monster = 8,
		Enemy_Summoner = 16, // 0x00000010
	}
}
