/*
 * Parameters an action result can carry; only Target exists.
 */
namespace Common.Types
{
	public enum ActionResultParamType
	{
		Target,
	}
}
