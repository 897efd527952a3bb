/*
 * Offset reference, world or local; World is zero and the default.
 */
namespace Common.Types
{
	public enum OffsetType
	{
		World,
		Local,
	}
}
