/*
 * Shows a short-lived attack-type marker and removes its own game object 1.2 seconds after
 * OnSetAttack is called.
 */
using System.Collections;
using Common.Types;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    public class SpecialAttack : MonoBehaviour
    {
        [SerializeField] private Image _backAttack = default;

        private void Start()
        {
            _backAttack.gameObject.SetActive(false);
        }

        public void OnSetAttack(AttackType type)
        {
            // AttackType is treated as flags; the marker shows when the BackAttack bit is set.
            _backAttack.gameObject.SetActive((type & AttackType.BackAttack) != 0);

            // Destruction is scheduled on every call, so the whole object, not only the marker, is
            // removed after 1.2 s.
            CoroutineManager.StartCoroutine(OnShowOut());
        }

        private IEnumerator OnShowOut()
        {
            yield return new WaitForSeconds(1.2f);
            Destroy(gameObject);
        }
    }
}
