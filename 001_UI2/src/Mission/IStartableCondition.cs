/*
 * A condition that starts through an IEnumerator Start, which its caller steps.
 */
using System.Collections;

namespace Mission
{
    public interface IStartableCondition
    {
        IEnumerator Start();
    }
}
