/*
 * Converts two serial-to-remaining-turns maps, one per team, into lists of SerialTurnPair when
 * constructed, so handlers read plain lists instead of dictionaries.
 */
using System.Collections.Generic;

namespace Events
{
    public class OnSetShotableParam : EventParamType
    {
        public class SerialTurnPair
        {
            public int Serial;
            public int RemainTurn;
        }

        public List<SerialTurnPair> BlackTeamShotRemainTurns;
        public List<SerialTurnPair> WhiteTeamShotRemainTurns;

        /// <summary>
        /// Each map goes from a monster serial to the turns it has left before it can shoot.
        /// </summary>
        public OnSetShotableParam(Dictionary<int, int> blackTeamShotRemainTurns, Dictionary<int, int> whiteTeamShotRemainTurns)
        {
            BlackTeamShotRemainTurns = ToPairs(blackTeamShotRemainTurns);
            WhiteTeamShotRemainTurns = ToPairs(whiteTeamShotRemainTurns);
        }

        /// <summary>
        /// Copies each entry into a new pair in dictionary enumeration order; an empty map yields
        /// an empty list and a null map throws in the foreach. Example: {7: 2, 9: 0} becomes [(7,
        /// 2), (9, 0)].
        /// </summary>
        private static List<SerialTurnPair> ToPairs(Dictionary<int, int> shotRemainTurns)
        {
            var pairs = new List<SerialTurnPair>();
            foreach (KeyValuePair<int, int> pair in shotRemainTurns)
            {
                pairs.Add(new SerialTurnPair { Serial = pair.Key, RemainTurn = pair.Value });
            }
            return pairs;
        }
    }
}
