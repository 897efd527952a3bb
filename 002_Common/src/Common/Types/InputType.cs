namespace Common.Types
{
	/// <summary>
	/// The shot input chosen in the options, in the order of its dropdown. Old drags from a shot
	/// area away from the monster; OrderByy drags from the monster itself.
	/// </summary>
	public enum InputType
	{
		Old,
		OrderByy,
	}
}
