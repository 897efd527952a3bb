/*
 * Cube kinds, random or fixed, with Unknown as the zero default.
 */
namespace Common.Types
{
	public enum CubeType
	{
		Unknown,
		Random,
		Fixed,
	}
}
