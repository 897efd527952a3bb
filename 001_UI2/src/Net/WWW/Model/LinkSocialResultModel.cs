/*
 * Response to linking a social account: a link flag, player and device ids, and a level.
 */
using System;

namespace Net.WWW.Model {
    [Serializable]
    public class LinkSocialResultModel : DefaultResponseModel {
        public bool link;
        public string playerId;
        public string deviceId;
        public int level;
    }

}
