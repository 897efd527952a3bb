/*
 * Shot grades numbered in declaration order, Good at zero to Unbelievable at six.
 */
namespace Common.Types
{
	public enum ShotGradeType
	{
		Good,
		Great,
		Awesome,
		Excellent,
		Amazing,
		Fantastic,
		Unbelievable,
	}
}
