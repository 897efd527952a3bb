/*
 * Coroutine condition that pauses game time, has the camera zoom to the enemy summoner and shows a
 * localized message, then restores time and reports clear. Subclasses reuse ShowShield with their
 * own locale key and decide when to start it.
 */
using System.Collections;
using Cameras;
using DynamicInfo;
using UI2.Tutorial;
using UnityEngine;

namespace Mission.Conditions
{
    /// <summary>
    /// Freezes the game, zooms in on the enemy summoner and explains its shield for 1.5 real
    /// seconds, then clears.
    /// </summary>
    public class Tutorial4ShowShield : AbstractCondition, IStartableCondition
    {
        public virtual IEnumerator Start()
        {
            return ShowShield("UI.InGame.MissionInfo.Shield");
        }

        /// <summary>
        /// If there is no enemy summoner it logs an error and ends without touching the time scale
        /// or clearing the condition.
        /// </summary>
        protected IEnumerator ShowShield(string localeKey)
        {
            Actor summoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (summoner == null)
            {
                Debug.LogError("Enemy summoner not found!");
                yield break;
            }

            Time.timeScale = 0.0f;
            yield return CameraManager.Instance.Director.Zoom(summoner.transform, "TutorialZoom", true);

            // The message sits 6 units along world forward from the summoner's position.
            TutorialMessage.Instance.OnShowPopMessage(summoner.transform.position + Vector3.forward * 6.0f, Localizing.Instance.GetValue(localeKey));
            // A realtime wait is needed because timeScale is 0, so a scaled WaitForSeconds would
            // never finish.
            yield return new WaitForSecondsRealtime(1.5f);

            TutorialMessage.Instance.OnHidePopMessage();
            yield return CameraManager.Instance.Director.Return(0.3f, true);

            // Time is restored only after the camera has returned, so nothing moves during the
            // zoom back.
            Time.timeScale = 1.0f;
            OnClearCondition?.Invoke(this);
        }
    }
}
