// Stand-in for the Unity engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>
        /// Kept only: no OnGUI runs here.
        /// </summary>
        public bool useGUILayout { get; set; } = true;

        /// <summary>
        /// Runs the routine up to its first yield now, then once a frame. It stops when the object
        /// is deactivated or destroyed. An inactive object starts nothing and gets null.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            _coroutines.Add(coroutine);
            EngineLoop.Coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine._owner == this)
            {
                routine.Stop();
            }
        }

        internal void StopAllCoroutinesInternal()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                coroutine.Stop();
            }
        }
    }
}
