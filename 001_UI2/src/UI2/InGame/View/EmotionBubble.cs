using System.Collections;
using UnityEngine;

namespace UI2.InGame.View
{
    /// <summary>
    /// Shows a player's latest emotion for 2 seconds; a new one replaces the one on show.
    /// </summary>
    public class EmotionBubble : MonoBehaviour
    {
        private GameObject _icon;
        private YieldInstruction _coroutine;

        public void OnSetIcon(GameObject icon)
        {
            if (_icon != null)
                Destroy(_icon);

            _icon = icon;
            _icon.transform.SetParent(transform, false);
            gameObject.SetActive(true);

            CoroutineManager.StopCoroutine(_coroutine);
            _coroutine = CoroutineManager.StartCoroutine(OnShowOut());
        }

        private IEnumerator OnShowOut()
        {
            yield return new WaitForSeconds(2f);

            _coroutine = null;
            Destroy(_icon);
            gameObject.SetActive(false);
        }
    }
}
