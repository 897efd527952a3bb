/*
 * Enumerates three actor material kinds. Main is 0, the default.
 */
using UnityEngine;

namespace Controllers
{
    public enum ActorMaterialType
    {
        Main,
        Xray,
        RedXray
    }
}
