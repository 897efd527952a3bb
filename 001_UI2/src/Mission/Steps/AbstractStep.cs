/*
 * Declares an empty abstract base class for mission steps.
 */
using Common.StaticData;

namespace Mission.Steps
{
    public abstract class AbstractStep
    {
    }
}
