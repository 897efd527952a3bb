using System;
using Common.StaticInfo;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public abstract class MonsterActionParamKeyTable : ITableData<ActionKeyType>
    {
        public int Id;
        public int Level;
        public ActionTableType Type;

        public ActionKeyType Key { get { return new ActionKeyType(Id, Level, Type); } }

        /// <summary>
        /// Copies this row's values into target, so references to target see the new values.
        /// </summary>
        public void Replace(ITableData<ActionKeyType> target)
        {
            foreach (var field in GetType().GetFields())
            {
                field.SetValue(target, field.GetValue(this));
            }
        }
    }
}
