/*
 * Arrow input states: press, drag, release; Unknown is zero.
 */
namespace Common.Types
{
	public enum SyncArrowState
	{
		Unknown,
		Press,
		Drag,
		Release,
	}
}
