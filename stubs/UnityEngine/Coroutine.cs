// Stand-in for the Unity engine: a running coroutine, stepped by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase
        {
            FixedUpdate,
            Update,
            EndOfFrame
        }

        internal readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _waitFor;
        private int _resumeFrame;
        private float _resumeTime;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal void Stop()
        {
            _done = true;
            _owner._coroutines.Remove(this);
        }

        internal bool IsReady(Phase phase)
        {
            if (_done || Time.frameCount < _resumeFrame)
            {
                return false;
            }
            if (_waitFor is WaitForEndOfFrame)
            {
                return phase == Phase.EndOfFrame;
            }
            if (_waitFor is WaitForFixedUpdate)
            {
                return phase == Phase.FixedUpdate;
            }
            if (phase != Phase.Update)
            {
                return false;
            }
            switch (_waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= _resumeTime;
                case Coroutine other:
                    return other._done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Steps until something is yielded to wait on. A yielded IEnumerator (a
        /// CustomYieldInstruction or WWW too) runs nested, and its caller goes on when it ends.
        /// An exception is logged and ends the coroutine.
        /// </summary>
        internal void Advance()
        {
            while (!_done)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (_done)
                {
                    return;
                }
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waitFor = yielded;
                _resumeFrame = yielded is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                if (yielded is WaitForSeconds wait)
                {
                    _resumeTime = Time.time + wait._seconds;
                }
                return;
            }
        }
    }
}
