/*
 * Callbacks for a mission to ask for a step reset or for the mission to end.
 */
namespace Mission
{
    public interface IMissionHandler
    {
        void OnRequestReset(int stepIndex);
        void OnRequestEndMission(bool isCleared);
    }
}
