/*
 * Actor kinds: monster, summoner and hero, numbered from zero.
 */
namespace Common.Types
{
	public enum ActorType
	{
		Monster,
		Summoner,
		Hero,
	}
}
