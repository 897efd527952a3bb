/*
 * Contract for a mission condition that exposes a Flag state and a settable OnFlag callback.
 */
using System;

namespace Mission
{
    public interface IFlagableCondition
    {
        bool Flag { get; }
        Action OnFlag { get; set; }
    }
}
