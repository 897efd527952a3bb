/*
 * Shapes for the login exchange: a timestamped session key, a localized notice record, and the
 * result with account id, device id, session key and notice text.
 */
using System;

namespace Net.WWW.Model {
    [Serializable]
    public class SessionKey {
        public string Key;
        public DateTime TimeStamp;
    }

    public class NoticeModel {
        /// <summary>
        /// Uses Unity's SystemLanguage, so each title and description is tied to one language.
        /// </summary>
        public UnityEngine.SystemLanguage locale;
        public string title;
        public string desc;
    }

    [Serializable]
    public class LoginResultModel : DefaultResponseModel {
        public long oidAccount;
        public string deviceId;
        public SessionKey sessionKey;
        public string notice;
    }
}
