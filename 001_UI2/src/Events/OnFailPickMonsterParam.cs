/*
 * Event payload reporting that picking a monster failed, with the monster serial and a
 * FailPickMonsterReason value.
 */
using Common.Types;

namespace Events
{
    public class OnFailPickMonsterParam : EventParamType
    {
        public int MonsterSerial;
        public FailPickMonsterReason Reason;

        public OnFailPickMonsterParam(int monsterSerial, FailPickMonsterReason reason)
        {
            MonsterSerial = monsterSerial;
            Reason = reason;
        }
    }
}
