/*
 * Event payload wrapping the ChangeNicknameModel result of a nickname change.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnChangeNickNameParam : EventParamType
    {
        public ChangeNicknameModel Result;

        public OnChangeNickNameParam(ChangeNicknameModel result)
        {
            Result = result;
        }
    }
}
