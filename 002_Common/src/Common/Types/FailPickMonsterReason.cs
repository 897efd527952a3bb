/*
 * Reasons a monster pick fails; Unknown is the zero default.
 */
namespace Common.Types
{
	public enum FailPickMonsterReason
	{
		Unknown,
		AlreadyShoted,
	}
}
