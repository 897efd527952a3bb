/*
 * Enumerates the three bundle service backends. AssetDatabase is 0, the default.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Bundle
{
    public enum BundleServiceType
    {
        AssetDatabase,
        Local,
        Remote
    }
}
