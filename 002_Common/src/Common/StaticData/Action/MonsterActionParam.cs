/*
 * Extends MonsterActionParamKeyTable with separate float values for summoners and monsters.
 */
using System;

namespace Common.StaticData.Action
{
	public class MonsterActionParam : MonsterActionParamKeyTable
	{
		public float SummonerValue;
		public float MonsterValue;
	}
}
