using System;

namespace Common.Types
{
	/// <summary>
	/// One bit a match type; TEAM and ElixirMatch are the groups tested with &amp;.
	/// </summary>
	[Flags]
	public enum ArenaMatchType
	{
		None = 0,
		Invalid = 1 << 0,
		Tutorial = 1 << 1,
		Ai = 1 << 2,
		Practice = 1 << 3,
		SingleMatch = 1 << 4,
		SinglePlay = 1 << 5,
		SingleArena = 1 << 6,
		StorySingle = 1 << 7,
		Mission = 1 << 8,
		Mission2 = 1 << 9,
		AIMatch = 1 << 10,
		Study = 1 << 11,
		Event = 1 << 12,
		Arena = 1 << 13,
		Reservation = 1 << 14,
		Normal = 1 << 15,
		INDIVIDUAL = 1 << 16,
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
