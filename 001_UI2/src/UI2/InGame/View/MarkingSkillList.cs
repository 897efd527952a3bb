using System.Collections.Generic;
using UI2.Common;
using UnityEngine;

namespace UI2.InGame.View
{
    /// <summary>
    /// The icons of the skills marked on one target; a skill marked twice shows twice until each
    /// mark is removed.
    /// </summary>
    public class MarkingSkillList : MonoBehaviour
    {
        [SerializeField] private Icon _iconElement;

        private List<Icon> _icons = new List<Icon>();

        public void AddSkill(int skillId)
        {
            var icon = Instantiate(_iconElement.gameObject, transform, false).GetComponent<Icon>();
            icon.gameObject.SetActive(true);
            icon.OnSet(skillId);
            _icons.Add(icon);
        }

        public void RemoveSkill(int skillId)
        {
            var icon = _icons.Find(x => x.Id == skillId);
            if (icon == null)
                return;

            _icons.Remove(icon);
            Destroy(icon.gameObject);
        }
    }
}
