/*
 * Event payload that flattens an OpenCubeResultModel into fields when constructed: error code,
 * grade, reward capsules, mission reward id, and the model's CubeId stored as DisplayId.
 * RewardList keeps the model's own list instance.
 */
using System.Collections.Generic;
using Common.Types;
using Net.WWW.Model;

namespace Events
{
    public class OnOpenCubeParam : EventParamType
    {
        public Types.LobbyErrors Errors;
        public ConsumeGrade Grade;
        public List<MonsterCapsuleModel> RewardList;
        public int MissionRewardId;
        /// <summary>
        /// The opened cube's id, the key of its CubeDisplayInfos entry.
        /// </summary>
        public int DisplayId;

        public OnOpenCubeParam(OpenCubeResultModel model)
        {
            Errors = model.ErrorCode;
            Grade = model.Grade;
            RewardList = model.RewardList;
            MissionRewardId = model.MissionRewardId;
            DisplayId = model.CubeId;
        }
    }
}
