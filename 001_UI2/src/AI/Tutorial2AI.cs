/*
 * Opponent whose first shot uses a fixed direction; every later shot defers to ShotToTeamAI's
 * choice.
 */
using UnityEngine;

namespace AI
{
	public class Tutorial2AI : ShotToTeamAI
	{
		private bool _first = true;

		public Tutorial2AI()
		{

		}

		protected override Vector3 GetShotDirection(Actor shotMonster)
		{
			if (_first)
			{
				_first = false;
				return new Vector3(-0.9f, 0, 0.23f).normalized;
			}

			return base.GetShotDirection(shotMonster);
		}
	}
}
