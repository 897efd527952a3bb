/*
 * Periodic mission progress as a response: completed and remaining counts and the last receive
 * time.
 */
using System;

namespace Net.WWW.Model {
    public class PeriodicMissionModel : DefaultResponseModel {
        public int id;
        public int completeCount;
        public int remainCount;
        public DateTime lastReceive;
    }
}
