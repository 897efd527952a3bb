/*
 * Serializable request body of integer ids to remove from a deck and ids to add to it.
 */
using System;
using System.Collections.Generic;

namespace Net.WWW.Model {
    [Serializable]
    public class DeckUpdateRequestModel {
        public List<int> RemoveList;
        public List<int> AddList;
    }
}
