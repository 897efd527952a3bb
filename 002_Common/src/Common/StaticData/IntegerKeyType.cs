/*
 * Table key made of an id and a level. Struct equality compares both fields.
 */
namespace Common.StaticData
{
    public struct IntegerKeyType
    {
        public readonly int Id;
        public readonly int Level;

        public IntegerKeyType(int id, int level)
        {
            Id = id;
            Level = level;
        }
    }
}
