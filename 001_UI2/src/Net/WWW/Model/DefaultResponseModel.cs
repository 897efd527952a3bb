/*
 * Base for response models: an error code plus error text that defaults to empty rather than null.
 */
using System;
using Types;

namespace Net.WWW.Model {
    [Serializable]
    public class DefaultResponseModel {
        public LobbyErrors ErrorCode;
        public string ErrorText = string.Empty;
    }
}
