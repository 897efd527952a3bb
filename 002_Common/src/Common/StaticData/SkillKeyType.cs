/*
 * Skill table key made of an id, a level and a skill param type. Struct equality compares all
 * three fields.
 */
using Common.Types;

namespace Common.StaticData
{
    public struct SkillKeyType
    {
        public readonly int Id;
        public readonly int Level;
        public readonly SkillParamType Type;

        public SkillKeyType(int id, int level, SkillParamType type)
        {
            Id = id;
            Level = level;
            Type = type;
        }
    }
}
