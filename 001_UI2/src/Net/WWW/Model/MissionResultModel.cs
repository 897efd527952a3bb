/*
 * Mission records for completion flags and reward cubes, and the response that carries the rewards
 * of completed missions.
 */
using System;
using System.Collections.Generic;
using Common.Types;

namespace Net.WWW.Model {
    [Serializable]
    public class CompletedMissionModel {
        public int numMissionId;
        public bool bitIsRewarded;
    }

    [Serializable]
    public class RewardCubeModel {
        public ConsumeGrade grade;
        public int level;
        public int count;
    }

    [Serializable]
    public class RewardMissionModel : DefaultResponseModel {
        public List<int> Ids;
        public NumericPlayerInfoModel NumericPlayerInfo;
        /// <summary>
        /// These stay -1 when the JSON leaves them out, so a missing value can be told apart from a
        /// real zero.
        /// </summary>
        public int EmptyCube = -1;
        public int Battery = -1;
        public List<RewardCubeModel> Cubes;
        public int Elo;
        public PeriodicMissionModel PeriodicMission;
    }
}
