/*
 * Attack kinds, each a distinct power of two so values can be combined with OR.
 */
namespace Common.Types
{
	public enum AttackType
	{
		Normal = 1,
		BackAttack = 2,
		ComboAction = 4,
		SlingAction = 8,
		AutoAction = 16, // 0x00000010
		Skill = 32, // 0x00000020
		Counter = 64, // 0x00000040
		SummonerAction = 128, // 0x00000080
		/// <summary>
		/// 255 is the OR of all eight kinds above.
		/// </summary>
		All = 255, // 0x000000FF
	}
}
