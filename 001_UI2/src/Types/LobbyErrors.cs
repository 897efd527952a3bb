/*
 * Lobby result codes. Success is another name for OK at 0, and the errors count up from 1.
 */
namespace Types
{
    public enum LobbyErrors
    {
        OK = 0,
        Success = OK,
        InternalError,
        InvalidSession,
        CheckingServer,
        IntervalError,
        InvalidNickname,
        NotEnoughGold,
        NotEnoughElixir,
        NotEnoughBattery,
    }
}
