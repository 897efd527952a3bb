// Stand-in for the Unity engine: the player loop. It holds every live object and runs the
// messages, coroutines and time of one frame per RunFrame call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal const float FrameStep = 1f / 60f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static float _fixedTimeDebt;
        private static MainThreadContext _context;

        /// <summary>
        /// Set by Application.Quit; Run stops after the frame in progress.
        /// </summary>
        internal static bool QuitRequested { get; set; }

        /// <summary>
        /// One frame: the scene load asked for, Start of new behaviours, FixedUpdate for each
        /// fixed step due, Update, await continuations, coroutines, LateUpdate, end-of-frame
        /// coroutines and destroys. Then time advances 1/60 s scaled by Time.timeScale.
        /// A thread with no synchronization context of its own gets one that resumes its awaits
        /// here.
        /// </summary>
        public static void RunFrame()
        {
            if (SynchronizationContext.Current == null)
            {
                _context = new MainThreadContext();
                SynchronizationContext.SetSynchronizationContext(_context);
            }
            SceneManager.ProcessPendingLoad();
            RunStarts();

            _fixedTimeDebt += Time.deltaTime;
            while (_fixedTimeDebt >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                _fixedTimeDebt -= Time.fixedDeltaTime;
                SendToAll("FixedUpdate");
                StepCoroutines(Coroutine.Phase.FixedUpdate);
            }

            SendToAll("Update");
            if (SynchronizationContext.Current == _context)
            {
                _context?.RunPosted();
            }
            StepCoroutines(Coroutine.Phase.Update);
            SendToAll("LateUpdate");
            StepCoroutines(Coroutine.Phase.EndOfFrame);
            DestroyMarked();
            Coroutines.RemoveAll(c => c._done);
            Time.Advance(FrameStep);
        }

        /// <summary>
        /// Runs frames, each taking at least 1/60 s of wall time so that network waits counted in
        /// frames match real time, until Application.Quit or maxFrames frames.
        /// </summary>
        public static void Run(int maxFrames)
        {
            var clock = Stopwatch.StartNew();
            for (int frame = 0; frame < maxFrames && !QuitRequested; frame++)
            {
                RunFrame();
                int wait = (int)((frame + 1) * FrameStep * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
            if (QuitRequested)
            {
                SendToAll("OnApplicationQuit");
            }
        }

        /// <summary>
        /// Drops every object, coroutine and static engine state (time, prefs, registered
        /// resources, scenes, input, quit request) without running any message.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects)
            {
                go._destroyed = true;
                foreach (Component component in go._components)
                {
                    component._destroyed = true;
                }
            }
            Objects.Clear();
            Behaviours.Clear();
            Coroutines.Clear();
            _toDestroy.Clear();
            _fixedTimeDebt = 0f;
            QuitRequested = false;
            Time.ResetTime();
            PlayerPrefs.ResetPrefs();
            Resources.ResetRegistry();
            SceneManager.ResetScenes();
            Application.ResetEvents();
            Input.ResetInput();
            Social.Active = null;
        }

        private static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours.Where(b => !b._started && IsRunning(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in pending)
                {
                    if (behaviour._started || !IsRunning(behaviour))
                    {
                        continue;
                    }
                    behaviour._started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour._destroyed && behaviour._awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (behaviour._started && IsRunning(behaviour))
                {
                    Send(behaviour, message);
                }
            }
        }

        private static void StepCoroutines(Coroutine.Phase phase)
        {
            foreach (Coroutine coroutine in Coroutines.ToArray())
            {
                if (coroutine.IsReady(phase))
                {
                    coroutine.Advance();
                }
            }
        }

        /// <summary>
        /// Calls a parameterless method of that name, at any access level, declared on the
        /// behaviour's class or a base class. An exception is logged, as the engine does.
        /// </summary>
        internal static object Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!_messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _messages[(type, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static IEnumerable<Type> RequiredComponents(Type componentType)
        {
            return componentType.GetCustomAttributes(typeof(RequireComponent), true).Select(a => ((RequireComponent)a)._required);
        }

        /// <summary>
        /// A component just added to a live object: Awake and OnEnable run when the object is
        /// active, otherwise on its first activation.
        /// </summary>
        internal static void ComponentAdded(Component component)
        {
            if (component.gameObject._asset)
            {
                return;
            }
            if (component is MonoBehaviour behaviour)
            {
                Behaviours.Add(behaviour);
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Wake(behaviour);
                }
            }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour mono && mono._awoken && mono.gameObject.activeInHierarchy)
            {
                Send(mono, mono.enabled ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// The object and its children that follow it: Awake/OnEnable when they become active,
        /// OnDisable and the end of their coroutines when they become inactive.
        /// </summary>
        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            if (go._asset)
            {
                return;
            }
            foreach (Component component in go._components.ToArray())
            {
                if (!(component is MonoBehaviour behaviour) || behaviour._destroyed)
                {
                    continue;
                }
                if (nowActive)
                {
                    Wake(behaviour);
                }
                else
                {
                    if (behaviour.enabled)
                    {
                        Send(behaviour, "OnDisable");
                    }
                    behaviour.StopAllCoroutinesInternal();
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    HierarchyActiveChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static void MakeAsset(GameObject go)
        {
            go._asset = true;
            Objects.Remove(go);
            foreach (Component component in go._components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.StopAllCoroutinesInternal();
                    Behaviours.Remove(behaviour);
                }
            }
            foreach (Transform child in go.transform._children)
            {
                MakeAsset(child.gameObject);
            }
        }

        internal static void MarkForDestroy(Object obj)
        {
            if (!_toDestroy.Contains(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        private static void DestroyMarked()
        {
            Object[] marked = _toDestroy.ToArray();
            _toDestroy.Clear();
            foreach (Object obj in marked)
            {
                DestroyNow(obj);
            }
        }

        /// <summary>
        /// A GameObject goes with its children; OnDisable runs for what was enabled, OnDestroy for
        /// what was awake.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform._children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                bool active = go.activeInHierarchy;
                foreach (Component component in go._components.ToArray())
                {
                    DestroyComponent(component, active);
                }
                go.transform.Detach();
                Objects.Remove(go);
            }
            else if (obj is Component component && !(obj is Transform))
            {
                DestroyComponent(component, component.gameObject.activeInHierarchy);
                component.gameObject._components.Remove(component);
                return;
            }
            obj._destroyed = true;
        }

        private static void DestroyComponent(Component component, bool active)
        {
            if (component._destroyed)
            {
                return;
            }
            if (component is MonoBehaviour behaviour)
            {
                if (active && behaviour._awoken && behaviour.enabled)
                {
                    Send(behaviour, "OnDisable");
                }
                behaviour.StopAllCoroutinesInternal();
                if (behaviour._awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
                Behaviours.Remove(behaviour);
            }
            component._destroyed = true;
        }
    }
}
