/*
 * Event payload for moving to a BottomMenu scene, with an index selecting a sub page inside that
 * scene.
 */
using UI2.Lobby.Common;

namespace Events
{
    public class OnMoveMenuParam : EventParamType
    {
        public BottomMenu.SceneName SceneName;
        public int SubPageIndex;

        public OnMoveMenuParam(BottomMenu.SceneName sceneName, int subPageIndex)
        {
            SceneName = sceneName;
            SubPageIndex = subPageIndex;
        }
    }
}
