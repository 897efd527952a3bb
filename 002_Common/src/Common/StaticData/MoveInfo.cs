using System;

namespace Common.StaticData
{
    [Serializable]
    public class MoveInfo : IntegerKeyData
    {
        public float AttackSize;
        public float MaxMovingSpeed;
        public float MinDampingSpeed;
        public float MaxDampingSpeed;
        public bool StopWhenHit;
    }
}
