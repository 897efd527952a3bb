/*
 * Event payload wrapping the MonsterLevelUpResult returned for a level-up.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnMonsterLevelUpParam : EventParamType
    {
        public MonsterLevelUpResult Result;

        public OnMonsterLevelUpParam(MonsterLevelUpResult result)
        {
            Result = result;
        }
    }
}
