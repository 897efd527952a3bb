/*
 * Orders the deck view can sort by: arena, grade or level.
 */
namespace UI2.Lobby.Deck.View
{
    public enum SortType
    {
        Arena,
        Grade,
        Level
    }
}
