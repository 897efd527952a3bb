/*
 * Event payload handing a deck list to handlers; the list reference is stored, not copied.
 */
using Net.WWW.Model;
using System.Collections.Generic;

namespace Events
{
    public class OnChangeDeckListParam : EventParamType
    {
        public List<DeckInfo> DeckList;

        public OnChangeDeckListParam(List<DeckInfo> deckList)
        {
            DeckList = deckList;
        }
    }
}
