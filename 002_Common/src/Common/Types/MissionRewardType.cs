/*
 * Mission reward categories; Unknown is the zero default.
 */
namespace Common.Types
{
	public enum MissionRewardType
	{
		Unknown,
		Lobby,
		Repeat,
		NewbieDouble,
		AwardForLeague,
	}
}
