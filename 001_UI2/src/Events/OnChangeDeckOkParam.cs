/*
 * Event payload that carries one DeckInfo for the deck-change-OK event.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnChangeDeckOkParam : EventParamType
    {
        public DeckInfo DeckInfo;

        public OnChangeDeckOkParam(DeckInfo deckInfo)
        {
            DeckInfo = deckInfo;
        }
    }
}
