using Common.Types;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.Lobby.Craft
{
    /// <summary>
    /// One cube of the craft screen: its grade, its gold and elixir cost, a craft button and the
    /// cube itself, which opens the grade's tooltip. Crafting is locked until the player has an
    /// arena level.
    /// </summary>
    public class CubeBox : MonoBehaviour
    {
        public class CraftButtonClickEvent : UnityEvent { }

        public class CubeButtonClickEvent : UnityEvent<ConsumeGrade> { }

        [SerializeField]
        private Image _cube;

        [SerializeField]
        private Text _goldField;

        [SerializeField]
        private Text _elixirField;

        [SerializeField]
        private Button _craftButton;

        [SerializeField]
        private Button _cubeButton;

        [SerializeField]
        private GameObject _selected;

        [SerializeField]
        private GameObject _lock;

        public CraftButtonClickEvent OnCraftButtonClick = new CraftButtonClickEvent();

        public CubeButtonClickEvent OnCubeButtonClick = new CubeButtonClickEvent();

        private ConsumeGrade _grade;

        public void OnSetData(ConsumeGrade grade, int gold, int elixir)
        {
            _grade = grade;
            _cube.sprite = LoadAllSprite.Instance.GetCraftUIAtlas("CraftAtlas_Cube_" + grade);
            _goldField.text = gold.ToString();
            _elixirField.text = elixir.ToString();

            _craftButton.onClick.AddListener(() => OnCraftButtonClick.Invoke());
            _cubeButton.onClick.AddListener(() => OnCubeButtonClick.Invoke(_grade));

            OnSetLock();
        }

        public void OnSelect()
        {
            _selected.SetActive(true);
        }

        public void OnSetLock()
        {
            bool isLock = LobbyModel.Instance.MysticOrbLevel == 0;
            _lock.SetActive(isLock);
            _craftButton.interactable = !isLock;
        }
    }
}
