/*
 * Table key made of an id, a level and an action table type. As a struct, two keys with equal
 * fields compare equal.
 */
using Common.Types;

namespace Common.StaticData
{
    public struct ActionKeyType
    {
        public readonly int Id;
        public readonly int Level;
        public readonly ActionTableType Type;

        public ActionKeyType(int id, int level, ActionTableType type)
        {
            Id = id;
            Level = level;
            Type = type;
        }
    }
}
