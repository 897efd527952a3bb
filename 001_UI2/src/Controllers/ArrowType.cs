/*
 * Enumerates three arrow behaviours. Reflection is 0, the default.
 */
using UnityEngine;

namespace Controllers
{
    public enum ArrowType
    {
        Reflection,
        Penetration,
        HighAngle
    }
}
