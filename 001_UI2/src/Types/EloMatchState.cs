/*
 * States of an ELO match: waiting, matched or canceled.
 */
namespace Types
{
    public enum EloMatchState
    {
        Waiting,
        Matched,
        Canceled,
    }
}
