using System.Collections.Generic;
using UnityEngine;

namespace Actions.Effect
{
    /// <summary>
    /// Cuts a laser at a barrier target: each activation puts a hider on the edge of the target's
    /// barrier, facing along the beam, or along the line from the owner to the target when the
    /// given direction is zero. Update keeps the hiders on the moving actors; Stop removes them.
    /// </summary>
    public class LaserHider
    {
        private class HideInfo
        {
            public Actor Owner;
            public Actor Target;
            public Vector3 Direction;
            public GameObject HideObj;
        }

        private readonly List<HideInfo> _infos = new List<HideInfo>();

        public void Active(Actor owner, Actor target, Vector3 direction)
        {
            var info = new HideInfo
            {
                Owner = owner,
                Target = target,
                Direction = direction,
                HideObj = new GameObject("LaserHider"),
            };
            _infos.Add(info);

            Place(info);
        }

        public void Update()
        {
            for (int i = 0; i < _infos.Count; i++)
            {
                Place(_infos[i]);
            }
        }

        public void Stop()
        {
            for (int i = 0; i < _infos.Count; i++)
            {
                Object.Destroy(_infos[i].HideObj);
            }

            _infos.Clear();
        }

        private void Place(HideInfo info)
        {
            var dir = info.Direction == Vector3.zero
                ? info.Target.transform.position - info.Owner.transform.position
                : info.Direction;
            dir.y = 0;
            dir.Normalize();

            info.HideObj.transform.position = info.Target.transform.position - dir * info.Target.Info.ActorInfo.BarrierRadius;
            info.HideObj.transform.rotation = Quaternion.LookRotation(dir);
        }
    }
}
