/*
 * Two ways an action rotates: Default and Monster.
 */
namespace Common.Types
{
	public enum ActionRotateType
	{
		Default,
		Monster,
	}
}
