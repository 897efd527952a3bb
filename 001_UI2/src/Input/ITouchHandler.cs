using Common.Types;
using UnityEngine;

namespace Input
{
    /// <summary>
    /// Each call returns false to stop the handlers registered after this one from hearing it.
    /// </summary>
    public interface ITouchHandler
    {
        bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position);
        bool OnShotInputChanged(int monsterSerial, SyncArrowState state, Vector3 worldPosition);
        bool OnChangeShotActor(int monsterSerial);
        bool OnSelectActor(int serial);
        bool OnActiveToggledInstantSkill(int monsterSerial);
    }
}
