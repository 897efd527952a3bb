// Stand-in for the game's asset bundle server, answered by the lobby stand-in under the version
// list's bundle URL: the files under bundles/<os>/ of its output folder, and a manifest that lists
// each one's name, size and hash.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Bundle;
using Newtonsoft.Json;
using Types;

namespace LobbyServer
{
    public static class Bundles
    {
        public const string Prefix = "/bundles/";

        /// <summary>
        /// bundles/ of the output folder, whose blank placeholder bundles are empty files; a test
        /// may point it at bundles of its own.
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "bundles");

        /// <summary>
        /// The bytes for "&lt;version&gt;/&lt;os&gt;/manifest.json" or "&lt;version&gt;/&lt;os&gt;/&lt;bundle&gt;";
        /// null for another version or a file that isn't there.
        /// </summary>
        public static byte[] Answer(string path)
        {
            var parts = path.Split(new[] { '/' }, 3);
            if (parts.Length < 3 || parts[0] != Constants.Version)
            {
                return null;
            }

            var osFolder = Path.Combine(Folder, parts[1]);
            if (parts[2] == RemoteBundleService.ManifestFileName)
            {
                return Directory.Exists(osFolder) ? Manifest(osFolder) : null;
            }

            var file = Path.Combine(osFolder, parts[2]);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        private static byte[] Manifest(string osFolder)
        {
            var items = Directory.GetFiles(osFolder, "*", SearchOption.AllDirectories)
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new Manifest.Item
                {
                    Name = Path.GetRelativePath(osFolder, f).Replace('\\', '/'),
                    Size = new FileInfo(f).Length,
                    Hash = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(f))),
                });
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(items));
        }
    }
}
