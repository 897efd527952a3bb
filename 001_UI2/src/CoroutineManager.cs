/*
 * Runs coroutines either through Unity's own scheduler or, when ManuallyUpdate is on, through a
 * list that UpdateCoroutine steps once per call. Init must run first, since every static member
 * reads the single _instance it creates. In manual mode StartCoroutine wraps each enumerator in a
 * CoroutineInstance with a rising serial number. A routine started or yielded while another is
 * being stepped is recorded as that routine's child. The parent is then skipped until each of its
 * children finishes or is stopped. Running totals and Print report how long the stepped routines
 * took.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class CoroutineManager : MonoBehaviour
{
    /// <summary>
    /// This is the handle StartCoroutine returns in manual mode; deriving from YieldInstruction
    /// lets both modes share one return type.
    /// </summary>
    class CoroutineInstance : YieldInstruction
    {
        /// <summary>
        /// The serial comes from the static counter, and child lists and removal match routines by
        /// this value.
        /// </summary>
        public int Serial;
        public Coroutine Routine;
        public IEnumerator Enumerator;

        // 부모 코루틴은 자식 코루틴이 끝날때까지 실행되지 않는다.
        public List<int> ChildSerials;

        // 코루틴 종료 체크
        public bool IsFinished;

        /// <summary>
        /// These hold the step count and the summed whole milliseconds for this routine, added
        /// after every MoveNext.
        /// </summary>
        public int LoopCount;
        public long Elapsed;
    }

    private List<CoroutineInstance> _routines;
    /// <summary>
    /// This is the routine currently inside MoveNext, and it is null between UpdateCoroutine calls;
    /// StartCoroutine uses it to tell a top-level start from a nested one.
    /// </summary>
    private CoroutineInstance _currentUpdateRoutine;

    private static CoroutineManager _instance = null;

    private static int _currentSerial = 0;

    private Stopwatch _watch = new Stopwatch();

    public static bool PrintLog = false;
    private long _totalElapsed = 0;
    private int _totalLoopCount = 0;

    private bool _manuallyUpdate = false;
    /// <summary>
    /// Both accessors dereference _instance, so Init must have run. Turning the mode on zeroes the
    /// running totals, but routines already started under the other mode are not moved.
    /// </summary>
    public static bool ManuallyUpdate
    {
        set
        {
            _instance._manuallyUpdate = value;
            if (value)
            {
                _instance._totalElapsed = 0;
                _instance._totalLoopCount = 0;
            }
        }

        get
        {
            return _instance._manuallyUpdate;
        }
    }

    /// <summary>
    /// Only manual-mode routines are counted; Unity-scheduled ones never enter the list.
    /// </summary>
    public static int RemainCount
    {
        get
        {
            return _instance._routines.Count;
        }
    }

    public void Awake()
    {
        _routines = new List<CoroutineInstance>();
        _currentUpdateRoutine = null;
        _manuallyUpdate = false;
    }
    
    /// <summary>
    /// Any earlier manager is replaced with a fresh GameObject. Awake runs inside AddComponent, so
    /// the list exists before Init returns.
    /// </summary>
    public static void Init()
    {
        if (_instance != null)
        {
            Destroy(_instance.gameObject);
        }

        _instance = new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
        DontDestroyOnLoad(_instance);
    }
    
    public static YieldInstruction StartCoroutine(IEnumerator routine)
    {
        // In Unity mode the return value is a UnityEngine.Coroutine, which StopCoroutine
        // recognizes later.
        if (ManuallyUpdate == false)
        {
            return ((MonoBehaviour)_instance).StartCoroutine(routine);
        }

        var instance = new CoroutineInstance()
        {
            Serial = _currentSerial++,
            Routine = null,
            Enumerator = routine,
            ChildSerials = null,
            IsFinished = false
        };

        // Starting a routine from inside a stepped routine makes the new one a child, so the
        // caller pauses until it ends.
        if (_instance._currentUpdateRoutine != null)
        {
            if (_instance._currentUpdateRoutine.ChildSerials == null)
            {
                _instance._currentUpdateRoutine.ChildSerials = new List<int>();
            }

            _instance._currentUpdateRoutine.ChildSerials.Add(instance.Serial);
        }

        _instance._routines.Add(instance);
        return instance;
    }

    // 코루틴 중지
    public static void StopCoroutine(YieldInstruction routine)
    {
        if (routine == null)
        {
            return;
        }

        if (ManuallyUpdate == false)
        {
            if (routine is UnityEngine.Coroutine)
            {
                var instance = routine as UnityEngine.Coroutine;
                if (instance != null)
                {
                    ((MonoBehaviour)_instance).StopCoroutine(instance);
                }
            }

            return;
        }

        var instance1 = routine as CoroutineInstance;
        if (instance1 == null)
        {
            return;
        }

        // Removing the serial from every child list lets a parent that waited on the stopped
        // routine resume on a later update.
        for (int i = 0; i < _instance._routines.Count; ++i)
        {
            var childSerials = _instance._routines[i].ChildSerials;
            if (childSerials == null)
            {
                continue;
            }

            childSerials.RemoveAll(x => x == instance1.Serial);
        }

        _instance._routines.RemoveAll(x => x.Serial == instance1.Serial);
    }

    /// <summary>
    /// This follows Enumerator through any CoroutineInstance wrappers and returns the full type
    /// name of the innermost enumerator for Print.
    /// </summary>
    private string GetName(CoroutineInstance e)
    {
        var ie = e.Enumerator;
        while (ie is CoroutineInstance)
        {
            ie = ((CoroutineInstance)ie).Enumerator;
        }

        return ie.GetType().FullName;
    }

    // 코루틴 갱신
    public static void UpdateCoroutine()
    {
        // Count is reread on each pass, so routines started during this loop are appended and get
        // their first step in the same call.
        for (int i = 0; i < _instance._routines.Count; ++i)
        {
            _instance._currentUpdateRoutine = _instance._routines[i];
            // A parent with live children is skipped entirely and is neither stepped nor timed.
            if(_instance._currentUpdateRoutine.ChildSerials != null && _instance._currentUpdateRoutine.ChildSerials.Count > 0)
            {
                continue;
            }

            bool moveNext = false;

            try
            {
                _instance._watch.Reset();
                _instance._watch.Start();
                moveNext = _instance._currentUpdateRoutine.Enumerator.MoveNext();
                _instance._watch.Stop();

                _instance._currentUpdateRoutine.LoopCount++;
                _instance._currentUpdateRoutine.Elapsed += _instance._watch.ElapsedMilliseconds;
                _instance._totalElapsed += _instance._watch.ElapsedMilliseconds;
                _instance._totalLoopCount++;

                // Yielding the handle of a routine still in the list makes it a child. RemoveAll
                // later clears every copy of a serial, so a child recorded both here and by
                // StartCoroutine is released at once.
                var instance = _instance._currentUpdateRoutine.Enumerator.Current as CoroutineInstance;
                if (instance != null && instance.IsFinished == false && _instance._routines.Contains(instance))
                {
                    if (_instance._currentUpdateRoutine.ChildSerials == null)
                    {
                        _instance._currentUpdateRoutine.ChildSerials = new List<int>();
                    }

                    _instance._currentUpdateRoutine.ChildSerials.Add(instance.Serial);
                }

                // Yielding a bare IEnumerator starts it through StartCoroutine, which links it as
                // a child because _currentUpdateRoutine is still set.
                var ie = _instance._currentUpdateRoutine.Enumerator.Current as IEnumerator;
                if (ie != null)
                {
                    StartCoroutine(ie);
                }
            }
            catch(Exception e)
            {
                // An exception leaves moveNext false, so the failing routine is treated as
                // finished and removed below.
                Debug.LogException(e);
            }

            // Finishing releases every parent waiting on this serial. A parent later in the list
            // steps in this same call; one earlier steps on the next call.
            if (moveNext == false)
            {
                _instance._currentUpdateRoutine.IsFinished = true;

                for (int j = 0; j < _instance._routines.Count; ++j)
                {
                    if (_instance._routines[j] == _instance._currentUpdateRoutine)
                    {
                        continue;
                    }
                    
                    if (_instance._routines[j].ChildSerials == null)
                    {
                        continue;
                    }

                    _instance._routines[j].ChildSerials.RemoveAll(x => x == _instance._currentUpdateRoutine.Serial);
                }
            }
        }

        // Finished routines are removed only after the loop, so indices stay valid while
        // iterating.
        _instance._routines.RemoveAll(x => x.IsFinished == true);
        _instance._currentUpdateRoutine = null;
    }

    /// <summary>
    /// This logs the totals since manual mode was last enabled, then one line for each routine
    /// still pending.
    /// </summary>
    public static void Print()
    {
        Debug.Log("[CoroutineManager] RemainCount : " + _instance._routines.Count + ", Total LoopCount : " + _instance._totalLoopCount + ", TotalElapsed : " + _instance._totalElapsed);
        for (int i = 0; i < _instance._routines.Count; ++i)
        {
            var routine = _instance._routines[i];

            Debug.Log("[CoroutineManager] FunctionName : " + _instance.GetName(routine));
        }
    }
}
