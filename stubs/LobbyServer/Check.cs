// Stand-in for the game's server check: the maintenance state and the client versions that the
// lobby stand-in lists, read at each request from check.json of its output folder.
using System;
using System.Collections.Generic;
using System.IO;
using Net.WWW.Information;
using Newtonsoft.Json;

namespace LobbyServer
{
    public class Check
    {
        /// <summary>
        /// check.json of the output folder; a test may point it at a file of its own.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(AppContext.BaseDirectory, "check.json");

        public CheckInfo.CheckStateInfo CheckState;
        public List<string> Versions;

        public static Check Read()
        {
            return JsonConvert.DeserializeObject<Check>(File.ReadAllText(FilePath));
        }
    }
}
