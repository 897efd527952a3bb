using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// Floating number over a monster or summoner: the HP change summed since the last reset, the
    /// MP gained and the speed-up mark.
    /// </summary>
    public class DamageFont : MonoBehaviour
    {
        [SerializeField] private Text _damage;
        [SerializeField] private Text _mp;
        [SerializeField] private GameObject _speedUp;

        private int _serial;
        private int _value;

        public int Serial
        {
            get { return _serial; }
        }

        public void OnSetInit(int serial, int maxHp)
        {
            _serial = serial;
            OnReset();
        }

        /// <summary>
        /// Adds the change to the shown sum, so two hits of -30 and -20 show -50. A change of 0
        /// shows nothing.
        /// </summary>
        public void OnSetValue(int delta)
        {
            if (delta == 0)
                return;

            _value += delta;
            _damage.text = _value > 0 ? "+" + _value : _value.ToString();
            _damage.gameObject.SetActive(true);
        }

        public void OnAddMp(int mp)
        {
            _mp.text = "+" + mp;
            _mp.gameObject.SetActive(true);
        }

        public void OnShowSpeedUp()
        {
            _speedUp.SetActive(true);
        }

        public void OnReset()
        {
            _value = 0;
            _damage.gameObject.SetActive(false);
            _mp.gameObject.SetActive(false);
            _speedUp.SetActive(false);
        }
    }
}
