/*
 * Plays a chosen shot as timed press, drag and release input sent through an IAIHandler. Do takes
 * scored candidates, may queue decoy drags from other candidates, and always ends with the first
 * candidate as the real shot. DoDrag switches the shooting actor if needed, waits a random delay,
 * presses, drags opposite the shot direction in fixed steps and releases. It reports
 * OnShotReleased only for the real shot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Input;
using UnityEngine;

namespace AI.Behaviour
{
    public class ShotBehaviour
    {
        /// <summary>
        /// Unity's integer Random.Range excludes its maximum, so this range yields 1 to 3 decoy
        /// shots and the drag range below yields 0 to 2.
        /// </summary>
        private static readonly Vector2Int TRICK_SHOT_COUNT_RANGE = new Vector2Int(1, 4);
        private static readonly float TRICK_SHOT_ACTIVATE_PROBABILITY = 0f;
        private static readonly Vector2Int TRICK_DRAG_COUNT_RANGE = new Vector2Int(0, 3);
        private static readonly float TRICK_DRAG_ACTIVATE_PROBABILITY = 0f;

        private IAIHandler _aiHandler;
        private ActorContainer _actorContainer;

        public ShotBehaviour(IAIHandler aiHandler, ActorContainer actorContainer)
        {
            _aiHandler = aiHandler;
            _actorContainer = actorContainer;
        }

        /// <summary>
        /// Each candidate is (actor, score, direction). The list must hold at least one entry,
        /// since index 0 is read unconditionally as the best choice.
        /// </summary>
        public IEnumerator Do(List<Tuple<Actor, int, Vector3>> candidates)
        {
            List<Tuple<Actor, Vector3>> selected = new List<Tuple<Actor, Vector3>>();

            var trickShotActivated = UnityEngine.Random.Range(0f, 1f) < TRICK_SHOT_ACTIVATE_PROBABILITY;
            if (trickShotActivated && candidates.Count > 1)
            {
                var trickShotCount = UnityEngine.Random.Range(TRICK_SHOT_COUNT_RANGE.x, TRICK_SHOT_COUNT_RANGE.y);
                for (int i = 0; i < trickShotCount; ++i)
                {
                    var candidateIndex = trickShotCount - i;
                    selected.Add(Tuple.Create(candidates[candidateIndex].Item1, candidates[candidateIndex].Item3));
                }
            }
            selected.Add(Tuple.Create(candidates[0].Item1, candidates[0].Item3));
            Debug.Log("Best Direction Point : " + candidates[0].Item2);

            for (int selectIndex = 0; selectIndex < selected.Count; ++selectIndex)
            {
                // Only the last selected entry, the best candidate, is a real shot; earlier
                // entries are decoys that release without firing.
                yield return DoDrag(selected[selectIndex].Item1, selected[selectIndex].Item2, selectIndex == selected.Count - 1);
            }
        }

        private IEnumerator DoDrag(Actor shotOwner, Vector3 direction, bool realShot)
        {
            {
                if (realShot)
                    Debug.Log(string.Format("AI ShotOwner : {0}, Direction : {1}", shotOwner, direction));

                if (_actorContainer.CurrentTurnActor.Serial != shotOwner.Serial)
                    _aiHandler.OnChangeShotActor(shotOwner.Serial);

                yield return new WaitForSeconds(UnityEngine.Random.Range(0.6f, 2f));

                var pressPos = Vector3.zero;
                _aiHandler.OnShotInputChanged(shotOwner.Serial, Common.Types.SyncArrowState.Press, pressPos);

                // Drag updates are spaced by InputHandler.ChangeNotifyInterval. elapsedTime
                // advances by that interval on each step rather than by measured time, so a drag
                // of length T sends roughly T divided by the interval, plus one, updates.
                yield return new WaitForSeconds(InputHandler.ChangeNotifyInterval);
                var totalTime = UnityEngine.Random.Range(0.6f, 1f);
                var elapsedTime = 0f;

                var trickDragActivated = UnityEngine.Random.Range(0f, 1f) < TRICK_DRAG_ACTIVATE_PROBABILITY;
                if (trickDragActivated)
                {
					var trickDragCount = UnityEngine.Random.Range(TRICK_DRAG_COUNT_RANGE.x, TRICK_DRAG_COUNT_RANGE.y);
					for (int i = 0; i < trickDragCount; ++i)
					{
						Vector3 randomDirection = new Vector3(UnityEngine.Random.Range(-10f, 10f), 0, UnityEngine.Random.Range(-10f, 10f)).normalized;
						var dragSpeed = UnityEngine.Random.Range(3f, 10f);
						while (elapsedTime <= totalTime)
						{
							pressPos -= randomDirection * dragSpeed;
							elapsedTime += InputHandler.ChangeNotifyInterval;

							_aiHandler.OnShotInputChanged(shotOwner.Serial, Common.Types.SyncArrowState.Drag, pressPos);
							yield return new WaitForSeconds(InputHandler.ChangeNotifyInterval);
						}

						yield return new WaitForSeconds(UnityEngine.Random.Range(0.4f, 1f));
					}
				}

				pressPos = Vector3.zero;
                elapsedTime = 0f;
                totalTime = UnityEngine.Random.Range(0.6f, 1f);

				while (elapsedTime <= totalTime)
				{
					// Moving the drag point opposite the shot direction mimics pulling back; with
					// direction (0,0,1), three steps put pressPos at (0,0,-30).
					pressPos -= direction * 10f;
					elapsedTime += InputHandler.ChangeNotifyInterval;
					_aiHandler.OnShotInputChanged(shotOwner.Serial, Common.Types.SyncArrowState.Drag, pressPos);

					yield return new WaitForSeconds(InputHandler.ChangeNotifyInterval);
				}

				if (realShot)
				{
					_aiHandler.OnShotInputChanged(shotOwner.Serial, Common.Types.SyncArrowState.Release, pressPos);
					// The real shot reports the given direction at full speed rate, after the
					// Release input.
					_aiHandler.OnShotReleased(direction, 1f, Vector3.zero);
				}
				else
				{
					_aiHandler.OnShotInputChanged(shotOwner.Serial, Common.Types.SyncArrowState.Release, pressPos);
					yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 1.3f));
				}
			}
		}
    }
}
