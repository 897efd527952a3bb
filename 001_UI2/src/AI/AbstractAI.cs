/*
 * Base for the scripted opponents, plus a factory that picks one by string id. Create adds the
 * matching component to a new GameObject, fills in the handler, team and actor container, then
 * calls Init. Subclasses override OnChangeTurn and DoShot to react to the turn flow, and every
 * base hook does nothing.
 */
using Common.StaticData.Mission;
using Common.StaticInfo;
using UnityEngine;
using Utility;

namespace AI
{
    public abstract class AbstractAI : MonoBehaviour
    {
        protected IAIHandler aiHandler;
        protected ActorContainer actorContainer;
        protected Common.Types.TeamType team;

        protected AbstractAI()
        {

        }

        /// <summary>
        /// An id that matches no case returns null and creates no GameObject, so callers must check
        /// the result.
        /// </summary>
        public static AbstractAI Create(string aiId, IAIHandler aiHandler, Common.Types.TeamType team, ActorContainer actorContainer)
        {
            AbstractAI abstractAi = null;
            switch (aiId)
            {
                case "DummyAI":
                    abstractAi = new GameObject("DummyAI").AddComponent<DummyAI>();
                    break;
                case "ShotToTeamAI":
                    abstractAi = new GameObject("ShotToTeamAI").AddComponent<ShotToTeamAI>();
                    break;
				case "Tutorial2AI":
	                abstractAi = new GameObject("Tutorial2AI").AddComponent<Tutorial2AI>();
					break;
                case "ShotToLowHpAI":
	                abstractAi = new GameObject("ShotToLowHpAI").AddComponent<ShotToLowHpAI>();
                    break;
                case "TrainingStageAI":
                    abstractAi = new GameObject("TrainingStageAI").AddComponent<TrainingStageAI>();
                    break;
            }
            if (abstractAi != null)
            {
                abstractAi.aiHandler = aiHandler;
                abstractAi.team = team;
                abstractAi.actorContainer = actorContainer;
                // Init runs after the fields are assigned. Awake, by contrast, is called by Unity
                // inside AddComponent before the factory sets anything, so setup that needs the
                // handler or the container belongs in Init.
                abstractAi.Init();
            }
            return abstractAi;
        }

        protected virtual void Init()
        {

        }

        public virtual void OnChangeTurn(Common.Types.TeamType currentTeam, bool turnSkipped)
        {

        }

        public virtual void DoShot()
        {
            
        }

        protected virtual void Awake()
        {

        }
    }
}
