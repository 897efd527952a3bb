using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// The fight banner before the first turn, marking the team that starts.
    /// </summary>
    public class Fight : MonoBehaviour
    {
        [SerializeField] private Text _blueName;
        [SerializeField] private Text _redName;
        [SerializeField] private GameObject _blueFirst;
        [SerializeField] private GameObject _redFirst;

        /// <summary>
        /// Fires once the banner ends.
        /// </summary>
        public OnFinishAniEvent OnFinishAni = new OnFinishAniEvent();

        public class OnFinishAniEvent : UnityEvent { }

        public void OnSetData(bool isBlueTeamFirst, Events.OnArenaMatchResultParam.TeamInfo blueTeam, Events.OnArenaMatchResultParam.TeamInfo redTeam)
        {
            _blueName.text = blueTeam.Name;
            _redName.text = redTeam.Name;
            _blueFirst.SetActive(isBlueTeamFirst);
            _redFirst.SetActive(!isBlueTeamFirst);
        }

        public void OnShow()
        {
            gameObject.SetActive(true);
            CoroutineManager.StartCoroutine(OnShowOut());
        }

        private IEnumerator OnShowOut()
        {
            yield return new WaitForSeconds(1.2f);

            // As with VS, the banner is gone before the event fires.
            Destroy(gameObject);
            OnFinishAni.Invoke();
        }
    }
}
