/*
 * Callback that receives the previous and the current actor when the turn actor is set.
 */
using UnityEngine;

public interface ITurnHandler
{
	void OnSetCurrentTurnActor(Actor prev, Actor current);
}
