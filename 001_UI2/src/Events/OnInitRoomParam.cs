/*
 * Event payload for room initialization: room id, MyInfo, summoner max MP and a list of skill id
 * and level pairs.
 */
using System.Collections.Generic;
using DynamicInfo;

namespace Events
{
    public class OnInitRoomParam : EventParamType
    {
        /// <summary>
        /// Plain id and level pair, one per entry in SkillInfos.
        /// </summary>
        public class SkillInfo
        {
            public int Id;
            public int Level;
        }

        public int RoomId;
        public MyInfo Info;
        public int SummonerMaxMp;
        public int SummonerCurrentMp;
        public List<SkillInfo> SkillInfos;

        public OnInitRoomParam(int roomId, MyInfo info, int summonerMaxMp, List<SkillInfo> skillInfos)
        {
            RoomId = roomId;
            Info = info;
            SummonerMaxMp = summonerMaxMp;
            SkillInfos = skillInfos;
        }
    }
}
