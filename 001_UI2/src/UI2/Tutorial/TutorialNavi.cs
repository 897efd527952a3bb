using UnityEngine;
using UnityEngine.UI;

namespace UI2.Tutorial
{
    /// <summary>
    /// The lobby's guide to what the last cleared tutorial arena unlocked.
    /// </summary>
    public class TutorialNavi : MonoBehaviour
    {
        [SerializeField] private Text _message;

        public void OnShow(int clearedTutorialArena)
        {
            _message.text = Localizing.Instance.GetValue(string.Format("UI.Lobby.TutorialNavi.{0}", clearedTutorialArena));
            gameObject.SetActive(true);
        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        }
    }
}
