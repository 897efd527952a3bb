using UnityEngine;

namespace Actions.Effect
{
    /// <summary>
    /// Rope drawn from its owner to a moving point, both raised by the given height; Stop hides it
    /// until the next Draw.
    /// </summary>
    public class MoveLiner
    {
        private readonly GameObject _lineObj;
        private readonly LineRenderer _line;

        public MoveLiner(GameObject owner)
        {
            _lineObj = new GameObject("MoveLiner");
            _lineObj.transform.SetParent(owner.transform, false);
            _line = _lineObj.AddComponent<LineRenderer>();
            _lineObj.SetActive(false);
        }

        public void Draw(Vector3 from, Vector3 to, float height)
        {
            _lineObj.SetActive(true);
            _line.SetPosition(0, from + Vector3.up * height);
            _line.SetPosition(1, to + Vector3.up * height);
        }

        public void Stop()
        {
            _lineObj.SetActive(false);
        }
    }
}
