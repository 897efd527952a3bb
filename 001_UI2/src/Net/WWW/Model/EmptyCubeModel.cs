/*
 * Serializable count-and-maximum records. BatteryModel is a response that also carries a last
 * receive time, and EmptyCubeModel is a plain nested record.
 */
using System;

namespace Net.WWW.Model {
    [Serializable]
    public class BatteryModel : DefaultResponseModel {
        public int count;
        public int maxCount;
        public DateTime lastReceive;
    }

    [Serializable]
    public class EmptyCubeModel {
        public int count;
        public int maxCount;
    }
}
