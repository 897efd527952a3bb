using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// The bar over a monster: HP and shield gauges, level, the turns left before it can be shot
    /// and the skills marked on it. A dead monster's header is hidden until it revives.
    /// </summary>
    public class MonsterHeader : ProgressBar
    {
        [SerializeField] private Image _shieldBar;
        [SerializeField] private Text _level;
        [SerializeField] private Text _turn;
        [SerializeField] private MarkingSkillList _markingSkillList;

        private MonsterHeaderInfo _info;
        private int _currentTurn;

        public MonsterHeaderInfo Info
        {
            get { return _info; }
        }

        public int CurrentTurn
        {
            get { return _currentTurn; }
        }

        public void OnSet(MonsterHeaderInfo info)
        {
            _info = info;
            _level.text = info.Level.ToString();
            OnChangeValue(info.Hp, info.MaxHp);
            OnSetShield(0);
            OnSetTurn(0);
        }

        /// <summary>
        /// 0 turns means the monster can be shot now, and the count is hidden.
        /// </summary>
        public void OnSetTurn(int turn)
        {
            _currentTurn = turn;
            _turn.text = turn.ToString();
            _turn.gameObject.SetActive(turn > 0);
        }

        public void OnSetHp(int hp)
        {
            _info.Hp = hp;
            OnChangeValue(hp);
        }

        /// <summary>
        /// The shield is measured against max HP: 50 shield on 200 HP fills a quarter.
        /// </summary>
        public void OnSetShield(int shield)
        {
            _shieldBar.fillAmount = (float)shield / _info.MaxHp;
            _shieldBar.gameObject.SetActive(shield > 0);
        }

        public void OnSetMax(int max)
        {
            _info.MaxHp = max;
            OnChangeValue(_info.Hp, max);
        }

        public void OnDead()
        {
            gameObject.SetActive(false);
        }

        public void OnRevive()
        {
            gameObject.SetActive(true);
        }

        public void OnAddMarkingSkill(int skillId)
        {
            _markingSkillList.AddSkill(skillId);
        }

        public void OnRemoveMarkingSkill(int skillId)
        {
            _markingSkillList.RemoveSkill(skillId);
        }
    }
}
