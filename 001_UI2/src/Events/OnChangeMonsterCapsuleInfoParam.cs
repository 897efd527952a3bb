/*
 * Event payload handing over a monster capsule list; handlers share the caller's list instance,
 * not a copy.
 */
using Net.WWW.Model;
using System.Collections.Generic;

namespace Events
{
    public class OnChangeMonsterCapsuleInfoParam : EventParamType
    {
        public List<MonsterCapsuleModel> MonsterList;

        public OnChangeMonsterCapsuleInfoParam(List<MonsterCapsuleModel> monsterList)
        {
            MonsterList = monsterList;
        }
    }
}
