/*
 * Consumable grades; Common is an alias of Unknown, both zero, so Bronze is one.
 */
namespace Common.Types
{
	public enum ConsumeGrade
	{
		Unknown,
		Common = Unknown,
		Bronze,
		Silver,
		Gold,
		Platinum,
		DeepBlue,
		DawnRed,
		EpicPurple,
		OnyxBlack,
		Diamond,
	}
}
