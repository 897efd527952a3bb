/*
 * Statuses of an ELO match: pending, matched or canceled.
 */
namespace Types
{
    public enum EloMatchStatus
    {
        Pending,
        Matched,
        Canceled,
    }
}
