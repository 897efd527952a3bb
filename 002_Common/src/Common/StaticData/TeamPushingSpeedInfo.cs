/*
 * Entry keyed by SizeType, one for each size; the key is its only field.
 */
using System;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public class TeamPushingSpeedInfo : IStaticData<SizeType>
    {
        public SizeType SizeType;

        public SizeType Key { get { return SizeType; } }
    }
}
