/*
 * Teams; Black is zero and the default, Gray is two.
 */
namespace Common.Types
{
	public enum TeamType
	{
		Black,
		White,
		Gray,
	}
}
