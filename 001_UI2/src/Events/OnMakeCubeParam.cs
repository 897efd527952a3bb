/*
 * Event payload built from a MakeCubeResultModel, copying its error code, consume grade result and
 * numeric player info at construction; a null model throws NullReferenceException.
 */
using Common.Types;
using Net.WWW.Model;

namespace Events
{
    public class OnMakeCubeParam : EventParamType
    {
        public Types.LobbyErrors ErrorCode;
        public ConsumeGrade Result;
        public NumericPlayerInfoModel NumericPlayerInfo;
        public DailyRewardInfoModel DailyRewardInfo;

        public OnMakeCubeParam(MakeCubeResultModel model)
        {
            ErrorCode = model.ErrorCode;
            Result = model.Result;
            NumericPlayerInfo = model.NumericPlayerInfo;
        }
    }
}
