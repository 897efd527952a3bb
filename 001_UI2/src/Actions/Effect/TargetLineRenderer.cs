using System.Collections;
using UnityEngine;

namespace Actions.Effect
{
    /// <summary>
    /// Line from an actor to the actor it aims at. Active shows it, Update keeps its ends on the
    /// two actors, SetTarget moves its far end without showing it, and Stop hides it now or after
    /// a delay.
    /// </summary>
    public class TargetLineRenderer
    {
        private GameObject _lineObj;
        private LineRenderer _line;
        private ActorBase _owner;
        private ActorBase _target;
        private YieldInstruction _stopCoroutine;

        public void Init(GameObject parent)
        {
            _lineObj = new GameObject("TargetLine");
            _lineObj.transform.SetParent(parent.transform, false);
            _line = _lineObj.AddComponent<LineRenderer>();
            _lineObj.SetActive(false);
        }

        public void Active(ActorBase owner, ActorBase target)
        {
            CoroutineManager.StopCoroutine(_stopCoroutine);
            _stopCoroutine = null;

            _owner = owner;
            _target = target;
            _lineObj.SetActive(true);

            Update();
        }

        public void SetTarget(ActorBase target)
        {
            _target = target;

            Update();
        }

        public void Update()
        {
            if (!_lineObj.activeSelf || _owner == null || _target == null)
                return;

            _line.SetPosition(0, _owner.transform.position);
            _line.SetPosition(1, _target.transform.position);
        }

        public void Stop(float delay = 0f)
        {
            if (delay <= 0f)
            {
                _lineObj.SetActive(false);
                return;
            }

            _stopCoroutine = CoroutineManager.StartCoroutine(StopAfter(delay));
        }

        private IEnumerator StopAfter(float delay)
        {
            yield return new WaitForSeconds(delay);

            _stopCoroutine = null;
            _lineObj.SetActive(false);
        }
    }
}
