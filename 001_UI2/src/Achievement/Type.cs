/*
 * Lists two achievement kinds, MysticOrb and TierLeague, numbered zero and one.
 */
using UI2.Common;

namespace Achievement
{
	public enum Type
	{
		MysticOrb,
		TierLeague,
	}
}
