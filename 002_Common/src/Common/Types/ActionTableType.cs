/*
 * Action table kinds: damage, normal damage rate, shield, protect.
 */
namespace Common.Types
{
	public enum ActionTableType
	{
		Damage,
		NormalDamageRate,
		Shield,
		Protect,
	}
}
