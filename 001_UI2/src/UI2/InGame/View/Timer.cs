/*
 * Shows the turn timer: the decoration is tinted by team, and the current and maximum time are
 * passed on to a ProgressBar gauge.
 */
using UI2.Common;

namespace UI2.InGame.View
{
    using global::Common.StaticInfo;
    using global::Common.Types;
    using UnityEngine;
    using UnityEngine.UI;
    using Utility;

    public class Timer : MonoBehaviour
    {
        [SerializeField] private ProgressBar _timerGauge;
        [SerializeField] private GameObject _deco;

        public void OnSetColor(bool isMyTeam)
        {
            // The own team gets RGB (255, 227, 0) and the other team gets (255, 164, 148). The
            // tint is applied to every Image under _deco that GetComponentsInChildren returns,
            // which by default leaves out inactive children.
            var color = new Color32(255, (byte)(214 + 13), 0, 255);
            if(!isMyTeam)
                color = new Color32(255, 164, 148, 255);

            var images = _deco.transform.GetComponentsInChildren<Image>();
            foreach (var item in images)
            {
                item.color = color;
            }
        }

        public void OnSetTimer(int currentTime, int maxTime)
        {
            _timerGauge.OnChangeValue(currentTime, maxTime);
        }
    }
}
