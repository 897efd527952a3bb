// Stand-in for the Unity engine: facts about the device the game runs on.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName; } }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        // There is no graphics device: the frame loop draws nothing.
        public static string graphicsDeviceVersion { get { return "Null Device"; } }

        // A stable id for this machine and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        // Render textures hold no pixels here, so every format serves.
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return true;
        }
    }
}
