using Net.WWW.Model;

namespace Events
{
    /// <summary>
    /// 프로필 이벤트 발생시 결과로 받는 이벤트 파라미터.
    /// </summary>
    public class OnPlayerProfileParam : EventParamType
    {
        /// <summary>
        /// Set once by the constructor; the receiver reads the profile from this field.
        /// </summary>
        public PlayerProfileModel ProfileModel;

        public OnPlayerProfileParam(PlayerProfileModel profileModel)
        {
            ProfileModel = profileModel;
        }
    }
}
