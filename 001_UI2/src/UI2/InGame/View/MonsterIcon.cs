using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// A dead monster in the team's dead list with the turns left until it revives. A click
    /// reports those turns and a long touch the monster's serial; at 0 turns the icon goes.
    /// </summary>
    public class MonsterIcon : Icon
    {
        [SerializeField] private Text _turn;

        public System.Action<int> ClickAction;
        public System.Action<int> LongTouchAction;

        private int _serial;
        private int _remainTurn;

        public int Serial
        {
            get { return _serial; }
        }

        protected override void Start()
        {
            var button = GetComponent<ButtonController>();
            button.OnButtonClick.AddListener(() => ClickAction?.Invoke(_remainTurn));
            button.OnLongTouch.AddListener(() => LongTouchAction?.Invoke(_serial));
        }

        public void OnSetSerial(int serial, int id)
        {
            _serial = serial;
            OnSet(id);
        }

        public void OnSetTurn(int remainTurn)
        {
            _remainTurn = remainTurn;
            _turn.text = remainTurn.ToString();

            if (remainTurn == 0)
                Destroy(gameObject);
        }
    }
}
