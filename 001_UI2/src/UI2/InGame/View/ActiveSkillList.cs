/*
 * Spawns one icon per skill id on the chosen team's side and removes them all together after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UI2.Common;
using UnityEngine;

namespace UI2.InGame.View
{
    /// <summary>
    /// Shows the icons of the skills a team has just activated, on that team's side, for 1.2
    /// seconds.
    /// </summary>
    public class ActiveSkillList : MonoBehaviour
    {
        [SerializeField] private Icon _iconElement;
        [SerializeField] private Transform _myTeam;
        [SerializeField] private Transform _enemyTeam;

        public void OnShow(List<int> ids, bool isMyTeam)
        {
            var parent = isMyTeam ? _myTeam : _enemyTeam;
            var icons = new List<Icon>();
            for (int i = 0; i < ids.Count; i++)
            {
                // SetActive(true) makes each clone visible whatever the template's own active
                // state is.
                var icon = Instantiate(_iconElement.gameObject, parent, false).GetComponent<Icon>();
                icon.gameObject.SetActive(true);
                icon.OnSet(ids[i]);
                icons.Add(icon);
            }

            // Each call gets its own coroutine and list, so overlapping calls only clear their own
            // icons.
            CoroutineManager.StartCoroutine(OnShowOut(icons));
        }

        private IEnumerator OnShowOut(List<Icon> icons)
        {
            // WaitForSeconds uses scaled time, so a lower time scale delays the removal.
            yield return new WaitForSeconds(1.2f);

            for (int i = 0; i < icons.Count; i++)
                Destroy(icons[i].gameObject);
        }
    }
}
