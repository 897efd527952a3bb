/*
 * Opponent that, when told to shoot, runs a coroutine that presses on the current turn actor,
 * drags in steps opposite a chosen direction and releases. The direction comes from
 * ArenaHelper.GetComboActivatableDirection, with GetShotDirection as its scorer. That scorer
 * favours paths through comboable allies and enemies that pass the HP test, and penalises shots
 * close to an axis. A fixed diagonal is used when no direction results.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using DynamicInfo;
using Input;
using UnityEngine;
using Utility;

namespace AI
{
	public class ShotToLowHpAI : AbstractAI
	{
		public ShotToLowHpAI()
		{

		}

		public override void DoShot()
		{
			CoroutineManager.StartCoroutine(StupidControlProcess());
		}

		private IEnumerator StupidControlProcess()
		{
			var totalTime = Random.Range(0.7f, 1f);
			var elapsedTime = 0f;
			var dragSpeed = 10f;

			yield return new WaitForSeconds(Random.Range(0.2f, 0.7f));

			var pressPos = Vector3.zero;
			var shotMonster = actorContainer.CurrentTurnActor;

			aiHandler?.OnShotInputChanged(shotMonster.Serial, Common.Types.SyncArrowState.Press, pressPos);

			yield return new WaitForSeconds(InputHandler.ChangeNotifyInterval);

			var dragDelta = Vector3.zero;

			var direction = ArenaHelper.GetComboActivatableDirection(
				shotMonster, GetShotDirection, shotMonster.GuideLineMonsterBoundCount,
				StaticInfoManager.Instance.ArrowInfo.GuideLine.WallBoundCount, 2
			);

			if (direction == Vector3.zero)
				direction = new Vector3(-0.2f, 0, -0.8f).normalized;

			Debug.Log("AI Shot direction : " + direction);
			while (elapsedTime <= totalTime)
			{
				dragDelta -= direction * dragSpeed;

				aiHandler?.OnShotInputChanged(shotMonster.Serial, Common.Types.SyncArrowState.Drag, dragDelta);

				elapsedTime += InputHandler.ChangeNotifyInterval;
				yield return new WaitForSeconds(InputHandler.ChangeNotifyInterval);
			}

			aiHandler?.OnShotInputChanged(shotMonster.Serial, Common.Types.SyncArrowState.Release, dragDelta);
			// pressPos stays zero, so this normalizes the negated accumulated drag and recovers
			// the chosen direction.
			aiHandler?.OnShotReleased((pressPos - dragDelta).normalized, 1f, Vector3.zero);
		}

		private Vector3 GetShotDirection(Actor shotOwner, List<System.Tuple<Vector3, List<ActorBase>>> directionData)
		{
			var enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
			if (enemySummoner == null)
				return Vector3.zero;

			var ourTeam = shotOwner.Team;
			var directionDatas = new List<System.Tuple<Vector3, int>>();
			for (int i = 0; i < directionData.Count; i++)
			{
				var item = directionData[i];
				var score = 0;

				foreach (var actorBase in item.Item2)
				{
					var actor = actorBase as Actor;
					if (actor == null)
						continue;
					
					if (actor.Team == ourTeam)
					{
						if (actor.CanComboAction)
							score += 10;
					}
					else
					{
						// The enemy summoner scores only while it is fainted; otherwise
						// non-summoner enemies score instead.
						if (enemySummoner.SummonerFaintTurn > 0 && actor.IsSummoner)
							score += 6;
						else if (enemySummoner.SummonerFaintTurn <= 0 && !actor.IsSummoner)
							score += 3;

						// Example: with the summoner not fainted, a path through one comboable
						// ally and one non-summoner enemy that passes this HP test scores 10 + 3 +
						// 30 = 43.
						if (!actor.IsSummoner && actor.Hp / actor.MaxHp < 0.5f)
							score += 30;
					}
				}

				// Directions within 10 degrees of any of the four horizontal axes lose 100 points.
				if (Vector3.Angle(item.Item1, Vector3.left) < 10 || Vector3.Angle(item.Item1, Vector3.right) < 10 ||
				    Vector3.Angle(item.Item1, Vector3.forward) < 10 || Vector3.Angle(item.Item1, Vector3.back) < 10)
					score -= 100;

				directionDatas.Add(new System.Tuple<Vector3, int>(item.Item1, score));
			}

			if (directionDatas.Count == 0)
				return Vector3.zero;

			// Shuffling first and then applying the stable OrderByDescending makes ties at the top
			// score resolve at random.
			return directionDatas.OrderBy(a => System.Guid.NewGuid()).OrderByDescending(value => value.Item2).First().Item1;
		}
	}
}
