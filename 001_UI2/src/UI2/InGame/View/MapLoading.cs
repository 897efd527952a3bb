using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace UI2.InGame.View
{
    /// <summary>
    /// The loading panel shown before a match, with the message of the team that plays first.
    /// </summary>
    public class MapLoading : MonoBehaviour
    {
        [SerializeField] private GameObject _myTurnFirst;
        [SerializeField] private GameObject _enemyTurnFirst;

        /// <summary>
        /// Fires once the loading panel has closed.
        /// </summary>
        public OnFInishLoadingAniEvent OnFInishLoadingAni = new OnFInishLoadingAniEvent();

        public class OnFInishLoadingAniEvent : UnityEvent { }

        public void OnSetTurnMessage(bool isMyTeamFirst)
        {
            _myTurnFirst.SetActive(isMyTeamFirst);
            _enemyTurnFirst.SetActive(!isMyTeamFirst);
        }

        /// <summary>
        /// Without the turn message, both messages stay hidden.
        /// </summary>
        public void OnShow(bool isShowTurnMessage)
        {
            if (!isShowTurnMessage)
            {
                _myTurnFirst.SetActive(false);
                _enemyTurnFirst.SetActive(false);
            }

            gameObject.SetActive(true);
            CoroutineManager.StartCoroutine(OnShowOut());
        }

        private IEnumerator OnShowOut()
        {
            yield return new WaitForSeconds(2f);

            gameObject.SetActive(false);
            OnFInishLoadingAni.Invoke();
        }
    }
}
