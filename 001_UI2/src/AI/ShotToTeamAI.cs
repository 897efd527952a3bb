/*
 * Opponent that answers DoShot with a coroutine. The coroutine presses on the current turn actor,
 * drags in fixed steps opposite a direction from the virtual GetShotDirection, then releases and
 * reports the shot. The default direction comes from ArenaHelper.GetComboActivatableDirection with
 * GetBestShotDirection as its scorer, and subclasses can override it.
 */
using System.Collections;
using Common.StaticInfo;
using Input;
using UnityEngine;
using Utility;

namespace AI
{
	public class ShotToTeamAI : AbstractAI
	{
		public ShotToTeamAI()
		{

		}

		public override void DoShot()
		{
			CoroutineManager.StartCoroutine(StupidControlProcess());
		}

		/// <summary>
		/// Tutorial2AI overrides this to script its first shot.
		/// </summary>
		protected virtual Vector3 GetShotDirection(Actor shotMonster)
		{
			return ArenaHelper.GetComboActivatableDirection(
				shotMonster, ArenaHelper.GetBestShotDirection, shotMonster.GuideLineMonsterBoundCount,
				StaticInfoManager.Instance.ArrowInfo.GuideLine.WallBoundCount, 2
			);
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
			var direction = GetShotDirection(shotMonster);

			// A zero vector means no direction was found, so a fixed normalized diagonal is shot
			// instead.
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
			aiHandler?.OnShotReleased((pressPos - dragDelta).normalized, 1f, Vector3.zero);
		}
	}
}
