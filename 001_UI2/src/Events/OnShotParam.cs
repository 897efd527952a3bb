/*
 * Event payload for a shot: the serial of the monster shot plus each team's rage mode state,
 * copied when the payload is built.
 */
namespace Events
{
    public class OnShotParam : EventParamType
    {
        public int MonsterSerial;
        public bool TeamBlackRageMode;
        public bool TeamWhiteRageMode;

        public OnShotParam(int monsterSerial, bool teamBlackRageMode, bool teamWhiteRageMode)
        {
            MonsterSerial = monsterSerial;
            TeamBlackRageMode = teamBlackRageMode;
            TeamWhiteRageMode = teamWhiteRageMode;
        }
    }
}
