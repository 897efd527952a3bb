/*
 * Monster grades; Unknown is -1, so Common is zero and the default.
 */
namespace Common.Types
{
	public enum MonsterGrade
	{
		Unknown = -1,
		Common,
		Rare,
		Epic,
		Legendary,
	}
}
