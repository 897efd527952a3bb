/*
 * Damage kinds; None is -1, so Normal is zero and the default.
 */
namespace Common.Types
{
	public enum DamageType
	{
		None = -1,
		Normal,
		Force,
		Area,
		Pierce,
		LongDistance,
	}
}
