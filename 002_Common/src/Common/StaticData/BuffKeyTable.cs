using System;
using Common.StaticInfo;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public abstract class BuffKeyTable : ITableData<BuffKeyType>
    {
        public string Id;
        public int Level;
        public StatusType Type;

        public BuffKeyType Key { get { return new BuffKeyType(Id, Level, Type); } }

        /// <summary>
        /// Copies this row's values into target, so references to target see the new values.
        /// </summary>
        public void Replace(ITableData<BuffKeyType> target)
        {
            foreach (var field in GetType().GetFields())
            {
                field.SetValue(target, field.GetValue(this));
            }
        }
    }
}
