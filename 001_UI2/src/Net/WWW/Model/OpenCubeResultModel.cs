/*
 * Response to opening a cube: the cube type, cube id, mission reward id, grade and level, plus the
 * monster capsules rewarded.
 */
using System;
using System.Collections.Generic;
using Common.Types;

namespace Net.WWW.Model {
    [Serializable]
    public class OpenCubeResultModel : DefaultResponseModel {
        public CubeType Type;
        public int CubeId;
        public int MissionRewardId;
        public ConsumeGrade Grade;
        public int Level;
        public List<MonsterCapsuleModel> RewardList;
    }
}
