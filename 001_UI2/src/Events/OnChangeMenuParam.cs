/*
 * Event payload naming a BottomMenu scene, with a Direct flag for the change.
 */
using UI2.Lobby.Common;

namespace Events
{
    public class OnChangeMenuParam : EventParamType
    {
        public BottomMenu.SceneName SceneName;
        public bool Direct;
    }
}
