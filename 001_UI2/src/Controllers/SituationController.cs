using System.Collections.Generic;
using Common.Types;
using UnityEngine;
using SituationInfo = Dratavex.Network.Protocol.ShotResult.Types.SituationInfo;

namespace Controllers
{
    /// <summary>
    /// Keeps the situations the server found while simulating the shot being played, each with
    /// the frame it happened on. They hold for that shot's turn only.
    /// </summary>
    public class SituationController : MonoBehaviour
    {
        private ActorContainer _actorContainer;
        private readonly List<SituationInfo> _simulatedSituations = new List<SituationInfo>();

        public void Init(ActorContainer actorContainer)
        {
            _actorContainer = actorContainer;
        }

        public void SetSimulatedSitautions(IEnumerable<SituationInfo> situations)
        {
            _simulatedSituations.Clear();
            _simulatedSituations.AddRange(situations);
        }

        public void OnChangeTurn(TeamType currentTurnTeam, bool turnSkipped)
        {
            _simulatedSituations.Clear();
        }

        public void OnTurnEnd(TeamType currentTurnTeam)
        {
        }

        public void OnStageEnd(TeamType wonTeam)
        {
            _simulatedSituations.Clear();
        }
    }
}
