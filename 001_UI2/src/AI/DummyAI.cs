/*
 * Opponent that keeps every AbstractAI hook empty, so it never acts.
 */
namespace AI
{
    public class DummyAI : AbstractAI
    {
        public DummyAI()
        {

        }
    }
}
