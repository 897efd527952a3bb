using System;
using Common.StaticInfo;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public abstract class SkillParamKeyTable : ITableData<SkillKeyType>
    {
        public int Id;
        public int Level;
        public SkillParamType Type;

        public SkillKeyType Key { get { return new SkillKeyType(Id, Level, Type); } }

        /// <summary>
        /// Copies this row's values into target, so references to target see the new values.
        /// </summary>
        public void Replace(ITableData<SkillKeyType> target)
        {
            foreach (var field in GetType().GetFields())
            {
                field.SetValue(target, field.GetValue(this));
            }
        }
    }
}
