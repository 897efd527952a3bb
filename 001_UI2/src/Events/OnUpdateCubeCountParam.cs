/*
 * Event payload carrying the new empty cube count.
 */
namespace Events
{
    public class OnUpdateCubeCountParam : EventParamType
    {
        public int EmptyCubeCount;

        public OnUpdateCubeCountParam(int emptyCubeCount)
        {
            EmptyCubeCount = emptyCubeCount;
        }
    }
}
