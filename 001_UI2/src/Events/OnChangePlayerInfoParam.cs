/*
 * Event payload wrapping the PlayerInfoModel that handlers receive when player info changes.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnChangePlayerInfoParam : EventParamType
    {
        public PlayerInfoModel PlayerInfo;

        public OnChangePlayerInfoParam(PlayerInfoModel playerInfo)
        {
            PlayerInfo = playerInfo;
        }
    }
}
