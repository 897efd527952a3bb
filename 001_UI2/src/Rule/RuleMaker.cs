/*
 * Builds status controllers and installs the general hp rule. ApplyGeneralRule reads every actor's
 * start hp from the arena info. It then adds one procedure, shared by summoner hp and monster hp,
 * that raises any lower value to that start hp.
 */
using System.Collections.Generic;
using Common.Types;
using Dratavex.Network.Protocol;

namespace Rule
{
    public static class RuleMaker
    {
        public static IStatusController CreateStatusController()
        {
            return new StatusController();
        }

        /// <summary>
        /// An actor's max hp is never below the hp the room started it with.
        /// </summary>
        public static void ApplyGeneralRule(StatusController statusController, ArenaInfo info)
        {
            var startHps = new Dictionary<int, float>();
            // Null teams are skipped. A uid that appears twice keeps the last hp read, so
            // TeamWhite's value wins over TeamBlack's.
            foreach (var team in new[] { info.TeamBlack, info.TeamWhite })
            {
                if (team == null)
                    continue;

                if (team.Summoner != null)
                    startHps[team.Summoner.MonsterUid] = team.Summoner.Hp;

                foreach (var monster in team.Monsters)
                    startHps[monster.MonsterUid] = monster.Hp;
            }

            StatusController.StatusControllProcedure atLeastStartHp = (entity, value) =>
            {
                var actor = entity as ActorBase;
                float startHp;
                // Example: a start hp of 1200 with a value of 1000 gives 1200, while a value of
                // 1500 stays 1500. Non-actors and serials without a start hp pass through
                // unchanged.
                if (actor != null && startHps.TryGetValue(actor.Serial, out startHp) && startHp > value)
                    return startHp;

                return value;
            };

            statusController.AddProcedure(ControllableStatusType.SummonerHp, atLeastStartHp);
            statusController.AddProcedure(ControllableStatusType.MonsterHp, atLeastStartHp);
        }
    }
}
