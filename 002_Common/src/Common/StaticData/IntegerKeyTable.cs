using System;
using Common.StaticInfo;

namespace Common.StaticData
{
    [Serializable]
    public abstract class IntegerKeyTable : ITableData<IntegerKeyType>
    {
        public int Id;
        public int Level;

        public IntegerKeyType Key { get { return new IntegerKeyType(Id, Level); } }

        /// <summary>
        /// Copies this row's values into target, so references to target see the new values.
        /// </summary>
        public void Replace(ITableData<IntegerKeyType> target)
        {
            foreach (var field in GetType().GetFields())
            {
                field.SetValue(target, field.GetValue(this));
            }
        }
    }
}
