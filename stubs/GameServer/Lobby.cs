// Stands in for the game server's link to the lobby server: the end of a room that the lobby
// matched is posted to the lobby server at the address given on the command line, which answers
// each player's result.
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Dratavex.Network.Protocol;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Lobby
    {
        public static string Address;

        /// <summary>
        /// The result of each player by id: what the lobby worked out for a room of its match, the
        /// winner alone otherwise or with no lobby given.
        /// </summary>
        public static Dictionary<long, ArenaResult> Results(Room room, TeamType won)
        {
            var match = room.Origin as ReservedMatch;
            if (match == null || Address == null)
            {
                return new Dictionary<long, ArenaResult>();
            }
            using (var http = new HttpClient())
            {
                var body = new JObject { ["token"] = match.ArenaToken, ["winner"] = room.SyncOf(won).Pid };
                var response = http.PostAsync("http://" + Address + "/match/end", new StringContent(body.ToString(), Encoding.UTF8, "application/json")).Result;
                return JsonConvert.DeserializeObject<Dictionary<long, ArenaResult>>(response.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
