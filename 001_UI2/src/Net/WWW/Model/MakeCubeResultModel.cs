/*
 * Response to making a cube: the resulting grade, updated player numbers, the empty cube count and
 * periodic mission state.
 */
using System;
using Common.Types;

namespace Net.WWW.Model {
    [Serializable]
    public class MakeCubeResultModel : DefaultResponseModel {
        public ConsumeGrade Result;
        public NumericPlayerInfoModel NumericPlayerInfo;
        public int EmptyCubeCount;
        public PeriodicMissionModel PeriodicMission;
    }
}
