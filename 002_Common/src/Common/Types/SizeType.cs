/*
 * Size classes; None is -1, so Small is zero and the default.
 */
namespace Common.Types
{
	public enum SizeType
	{
		None = -1,
		Small,
		Medium,
		Large,
		Extra_Large,
	}
}
