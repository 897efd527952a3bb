/*
 * Draws editor gizmos for the snapping grid: white crosses at every SnapSize step within Extents
 * around Center, then red cubes on each grid step inside every living actor's DefenseSize. Nothing
 * is drawn unless DrawGrid is on and both summoners exist in the container set through
 * SetActorContainer.
 */
using UnityEngine;

namespace Debugger
{
	public class SnappingDebugger : MonoBehaviour
	{
		public float SnapSize = 0.5f;

		public Vector3 Center;
		public Vector3 Extents;

		public bool DrawGrid;

		ActorContainer actorContainer;

		public void SetActorContainer(ActorContainer container)
		{
			this.actorContainer = container;
		}

		void OnDrawGizmos()
		{
			if (DrawGrid == false)
				return;

			if (actorContainer == null ||
				actorContainer.GetSummoner(Common.Types.TeamType.Black) == null ||
				actorContainer.GetSummoner(Common.Types.TeamType.White) == null)
				return;

			// These are half-counts of steps per axis; for example, Extents.x 2 and SnapSize 0.5
			// give column 4, so j runs from -4 to 4.
			int column = Mathf.RoundToInt(Extents.x / SnapSize);
			int row = Mathf.RoundToInt(Extents.z / SnapSize);
			Gizmos.color = Color.white;

			for (int i = -row; i <= row; i++)
			{
				for (int j = -column; j <= column; j++)
				{
					Vector3 center = Center;
					center.x += (j * SnapSize);
					center.z += (i * SnapSize);

					// Line ends sit at height 0, while the cross centre keeps Center.y.
					Gizmos.DrawLine(center, new Vector3(center.x, 0, center.z - SnapSize));
					Gizmos.DrawLine(center, new Vector3(center.x, 0, center.z + SnapSize));
					Gizmos.DrawLine(center, new Vector3(center.x - SnapSize, 0, center.z));
					Gizmos.DrawLine(center, new Vector3(center.x + SnapSize, 0, center.z));
				}
			}

			Gizmos.color = Color.red;

			DrawCube(actorContainer.GetSummoner(Common.Types.TeamType.Black));
			DrawCube(actorContainer.GetSummoner(Common.Types.TeamType.White));


			var monstersOne = actorContainer.GetMonsters(Common.Types.TeamType.Black);
			for (int i = 0; i < monstersOne.Count; i++)
			{
				DrawCube(monstersOne[i]);
			}

			var monstersTwo = actorContainer.GetMonsters(Common.Types.TeamType.White);
			for (int i = 0; i < monstersTwo.Count; i++)
			{
				DrawCube(monstersTwo[i]);
			}
		}

		void DrawCube(Actor actor)
		{
			if (actor == null || actor.IsDead)
				return;

			float defenseSize = actor.DefenseSize;
			// For example, DefenseSize 1 and SnapSize 0.5 give boundary 2: a 5 by 5 block of 25
			// cubes, each 0.25 wide, centred on the actor at height 0.
			int boundary = Mathf.RoundToInt(defenseSize / SnapSize);

			for (int i = -boundary; i <= boundary; i++)
			{
				for (int j = -boundary; j <= boundary; j++)
				{
					Vector3 startingPosition = new Vector3(actor.transform.position.x, 0, actor.transform.position.z);

					startingPosition.x += (j * SnapSize);
					startingPosition.z += (i * SnapSize);

					Vector3 size = new Vector3(SnapSize / 2, SnapSize / 2, SnapSize / 2);

					Gizmos.DrawCube(startingPosition, size);
				}
			}
		}
	}
}
