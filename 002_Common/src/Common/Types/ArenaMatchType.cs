using System;

namespace Common.Types
{
	/// <summary>
	/// One bit a match type; a lobby entry takes the value of the request it opens the arena
	/// with; TEAM and ElixirMatch are the groups tested with &amp;.
	/// </summary>
	[Flags]
	public enum ArenaMatchType
	{
		None = 0,
		Invalid = 1 << 0,
		Tutorial = 1 << 1,
		Ai = Mission,
		Practice = 1 << 3,
		SingleMatch = StorySingle,
		SinglePlay = Mission,
		SingleArena = Mission,
		StorySingle = 1 << 7,
		Mission = 1 << 8,
		Mission2 = 1 << 9,
		AIMatch = Mission,
		Study = 1 << 11,
		Event = 1 << 12,
		Arena = 1 << 13,
		Reservation = 1 << 14,
		Normal = Reservation,
		INDIVIDUAL = Normal,
		Guild = 1 << 17,
		GuildBattle = 1 << 18,
		BasketBall = 1 << 19,
		EloNormal = 1 << 20,
		Elixir4 = 1 << 21,
		Elixir6 = 1 << 22,
		Elixir8 = 1 << 23,
		QuestElixir1Step = 1 << 24,
		QuestElixir2Step = 1 << 25,
		QuestElixir3Step = 1 << 26,
		TEAM = Guild | GuildBattle | BasketBall,
		ElixirMatch = EloNormal | Elixir4 | Elixir6 | Elixir8 | QuestElixir1Step | QuestElixir2Step | QuestElixir3Step,
	}
}
