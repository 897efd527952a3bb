/*
 * Joins several enumerators into one coroutine that runs them in order and passes each yielded
 * value up to the caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Utility
{
    public static class CoroutineSequence
    {
        public static IEnumerator Sequence(params IEnumerator[] sequence)
        {
            for (int i = 0; i < sequence.Length; i++)
            {
                while (sequence[i].MoveNext())
                {
                    // An extra null is yielded after each forwarded value, so every inner step
                    // costs one more frame. An inner enumerator that is already exhausted adds
                    // nothing.
                    yield return sequence[i].Current;
                    yield return null;
                }
            }
        }

        public static IEnumerator Sequence(List<IEnumerator> sequence)
        {
            for (int i = 0; i < sequence.Count; i++)
            {
                while (sequence[i].MoveNext())
                {
                    yield return sequence[i].Current;
                    yield return null;
                }
            }
        }
    }
}
