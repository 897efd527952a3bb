/*
 * Base for entries keyed by an int Id, which Key returns.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class IntegerKeyData : IStaticData<int>
    {
        public int Id;

        public int Key { get { return Id; } }
    }
}
