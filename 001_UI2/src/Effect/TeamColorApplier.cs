/*
 * Sets a particle system's start colour from the team of the object an effect belongs to. The
 * target is tested against the player's own team first, then the enemy team. A target under
 * neither leaves the particle system unchanged and logs a warning only when needLog is true.
 */
namespace Effect
{
    using DynamicInfo;
    using UnityEngine;
    using Utility;

    public class TeamColorApplier : MonoBehaviour
    {
        [SerializeField]
        private bool _startColor = true;

        [SerializeField]
        private Color _ourTeamColor = Color.blue;

        [SerializeField]
        private Color _enemyTeamColor = Color.red;

        public void Apply(Transform targetTransform, ParticleSystem particleSystem, bool needLog)
        {
            var teamColor = new Color();

            if (ArenaHelper.IsChildOf(SingletonMonoBehaviour<MyInfo>.Instance.Team, targetTransform))
            {
                teamColor = _ourTeamColor;
            }
            else
            {
                if (ArenaHelper.IsChildOf(SingletonMonoBehaviour<MyInfo>.Instance.GetEnemyTeamType(), targetTransform))
                {
                    teamColor = _enemyTeamColor;
                }
                else
                {
                    if (needLog)
                    {
                        Debug.LogWarning(string.Format("Can't apply TeamColor! It's not child of actor, {0}, {1}", name, targetTransform.name));
                    }

                    return;
                }
            }

            var mainModule = particleSystem.main;
            // Nothing is written when _startColor is false, even for a matched team.
            if (_startColor)
            {
                mainModule.startColor = teamColor;
            }
        }
    }
}
