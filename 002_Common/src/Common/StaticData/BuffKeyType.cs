/*
 * Buff table key made of a string id, a level and a status type. Struct equality compares all
 * three fields.
 */
using Common.Types;

namespace Common.StaticData
{
    public struct BuffKeyType
    {
        public readonly string Id;
        public readonly int Level;
        public readonly StatusType Type;

        public BuffKeyType(string id, int level, StatusType type)
        {
            Id = id;
            Level = level;
            Type = type;
        }
    }
}
