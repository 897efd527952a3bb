/*
 * Event payload carrying the id of a periodic mission being rewarded.
 */
namespace Events
{
    public class OnRewardPeriodicMissionParam : EventParamType
    {
        public int Id;

        public OnRewardPeriodicMissionParam(int id)
        {
            Id = id;
        }
    }
}
