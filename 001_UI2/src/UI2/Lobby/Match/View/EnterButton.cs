/*
 * Holds one match entry's inspector-set title, reward and cost texts plus its button, which
 * MatchView fills and wires.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Match.View
{
    public class EnterButton : MonoBehaviour
    {
        [SerializeField]
        public Text TitleField;

        [SerializeField]
        public Text ElixirField;

        [SerializeField]
        public Text CostField;

        [SerializeField]
        public Button Button;
    }
}
