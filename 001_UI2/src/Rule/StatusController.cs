/*
 * Computes controllable status values by passing a base value through the procedures registered
 * for its ControllableStatusType. They run in registration order, each receiving the previous
 * procedure's output.
 */
using Common.Types;
using System.Collections.Generic;

namespace Rule 
{
    public class StatusController : IStatusController
    {
        public delegate float StatusControllProcedure(object entity, float value);

        protected Dictionary<ControllableStatusType, List<StatusControllProcedure>> procedures 
            = new Dictionary<ControllableStatusType, List<StatusControllProcedure>>();

        public StatusController()
        {
            
        }

        public void AddProcedure(ControllableStatusType type, StatusControllProcedure procedure)
        {
            if (procedures.ContainsKey(type) == false) {
                procedures.Add(type, new List<StatusControllProcedure>());
            }

            procedures[type].Add(procedure);
        }

        protected float CalculateStatus(ControllableStatusType type, object entity, float value)
        {
            if (procedures.ContainsKey(type) == false) {
                return value;
            }

            // Example: base Hp 100 with procedures ×1.5 then +20 gives 170, and the reverse order
            // gives 180. A type with no procedures returns the base value unchanged.
            for (int i = 0; i < procedures[type].Count; ++i) {
                value = procedures[type][i](entity, value);
            }

            return value;
        }

        public float GetMaxHp(Actor actor)
        {
            // Summoner actors and other actors use separate procedure lists applied to their table
            // Hp.
            ControllableStatusType type = actor.IsSummoner ? ControllableStatusType.SummonerHp : ControllableStatusType.MonsterHp;
            return CalculateStatus(type, actor, actor.Info.TableInfo.Hp);
        }

        public float GetMaxHp(Minion minion)
        {
            return CalculateStatus(ControllableStatusType.MinionHp, minion, minion.TableInfo.Hp);
        }
    }
}
