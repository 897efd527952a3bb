/*
 * Period mission kinds; Unknown is the zero default.
 */
namespace Common.Types
{
	public enum PeriodMissionType
	{
		Unknown,
		WinELOMatch,
		MakeCube,
	}
}
