using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// Banner shown while an instant skill is toggled on, with its message and the skill's icon.
    /// </summary>
    public class InstantSkillCasting : MonoBehaviour
    {
        [SerializeField] private Text _message;
        [SerializeField] private Icon _icon;

        public void OnShow(string message, SkillIcon skillIcon)
        {
            _message.text = message;
            _icon.OnSet(skillIcon.Id);
            gameObject.SetActive(true);
        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        }
    }
}
