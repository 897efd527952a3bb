/*
 * Kinds of movement such as pushing or slipping; Undefined is zero.
 */
namespace Common.Types
{
	public enum MoveActiveType
	{
		Undefined,
		Owner,
		ForceGo,
		Pushing,
		Slip,
		Other,
	}
}
