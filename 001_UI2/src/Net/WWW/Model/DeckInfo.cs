using System;
using System.Collections.Generic;

namespace Net.WWW.Model {
    /// <summary>
    /// Serializable deck data that is edited in two steps. A new slot map or deck number is first
    /// staged as a candidate and then applied to the live field. Deck numbers are 1-based, so deck
    /// n is read from list index n-1.
    /// </summary>
    [Serializable]
    public class DeckInfo {     
        public int DeckNo;
        public List<int> MonsterIds;
        public Dictionary<int, int> SlotData;
        /// <summary>
        /// Marked NonSerialized, so serializers that honor the attribute leave the staged map out.
        /// </summary>
        [NonSerialized]
        private Dictionary<int, int> _candidateSlotData;
        
        /// <summary>
        /// Reads slot key 1 and throws KeyNotFoundException when SlotData has no such key.
        /// </summary>
        public int SummonerId => SlotData[1];
        
        public void SetCandidateMonsterIds(Dictionary<int,int> candidates) {
            _candidateSlotData = candidates;
        }

        /// <summary>
        /// Applies the staged map only if one exists, then clears it, so a second call leaves
        /// SlotData unchanged.
        /// </summary>
        public void ApplyCandidate() {
            if (_candidateSlotData != null) {
                SlotData = _candidateSlotData;
                _candidateSlotData = null;
            }
        }
    }

    [Serializable]
    public class DeckInfoListModel {
        public List<DeckInfo> DeckList = new List<DeckInfo>();
        public int CurrentUsingDeck;
        [NonSerialized]
        private int _candidateUsingDeckNo;

        public DeckInfo GetDeckInfo(int deckNo) {
            // Deck number 1 maps to index 0. Deck number 0 or a number past the list count throws
            // ArgumentOutOfRangeException.
            return DeckList[deckNo-1];
        }

        public DeckInfo GetCurrentDeckInfo() {
            return DeckList[CurrentUsingDeck-1];
        }

        public void SetCandidateDeckNo(int candidate) {
            _candidateUsingDeckNo = candidate;
        }

        /// <summary>
        /// Returns whether the deck changed. If no candidate was ever set, the candidate is 0.
        /// </summary>
        public bool ApplyCurrentUsingDeck() {
            if (_candidateUsingDeckNo == CurrentUsingDeck)
                return false;

            CurrentUsingDeck = _candidateUsingDeckNo;
            return true;
        }
    }
}
