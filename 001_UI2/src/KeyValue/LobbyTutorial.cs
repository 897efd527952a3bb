/*
 * Lobby tutorial key value enum; FlowFinished is fixed at 8.
 */
namespace KeyValue
{
    public enum LobbyTutorial
    {
        FlowFinished = 8,
    }
}
