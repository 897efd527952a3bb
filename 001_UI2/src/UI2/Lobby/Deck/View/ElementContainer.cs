/*
 * Lays out a titled group of deck cards in a fixed-column grid and reports the group's height so a
 * parent can stack several groups. Cards join through OnAddElement, which parents and scales them.
 * OnSortDisplay then orders them, places every active card in the next grid slot, and sets
 * ListSize. The first placement after creation or ClearAll snaps cards into place, and later
 * placements tween them.
 */
namespace UI2.Lobby.Deck.View
{
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class ElementContainer : MonoBehaviour
    {
        [SerializeField]
        private Text _titleTextField;
        [SerializeField]
        private Text _countTextField;
        [SerializeField]
        private Text _subTitleField;

        /// <summary>
        /// Size taken from the last card added and used for every grid slot, so all cards are
        /// assumed to share one size.
        /// </summary>
        private Vector3 _elementSize;
        /// <summary>
        /// False until the first OnSortDisplay, and reset by ClearAll.
        /// </summary>
        private bool isInit = false;

        public float StartY = -90;
        public float StartX = 10;
        public float SpacingX = 50;
        public float SpacingY = 50;
        public float ListButtomSpacing = 40;
        public float Scale = 1.15f;

        public int Column = 4;

        private Vector3 _listSize = Vector3.zero;

        private List<Element> _elements = new List<Element>();

        private List<Vector3> _elementsPos = new List<Vector3>();

        public Vector3 ListSize
        {
            get 
            {
                return _listSize;
            }
        }

        /// <summary>
        /// A positive posY moves the container down.
        /// </summary>
        public void OnSetPosY(float posY)
        {
            this.gameObject.transform.localPosition = new Vector3(0, -posY, 0);
        }

        public void OnAddElement(Element element)
        {
            _elementSize = element.gameObject.GetComponent<RectTransform>().sizeDelta;
            this._elements.Add(element);
            element.gameObject.transform.SetParent(this.transform);
            element.gameObject.transform.localScale = new Vector3(Scale, Scale, Scale);
        }

        /// <summary>
        /// Removes the card from the layout list only; its GameObject is neither destroyed nor
        /// moved.
        /// </summary>
        public void OnRemoveElement(Element element)
        {
            this._elements.Remove(element);
        }

        public void ClearAll()
        {
            for (int i = 0; i < this._elements.Count; i++)
            {
                Destroy(this._elements[i].gameObject);
            }

            this._elements.Clear();

            this.isInit = false;
        }

        /// <summary>
        /// Row and column come from integer division and remainder by Column. With Column 4, index
        /// 5 is row 1, column 1. For a 100x120 card this gives x = (100+50)*1+10 = 160 and y =
        /// -(120+50)*1-90 = -260.
        /// </summary>
        private Vector3 GetPosToIndex(int index)
        {
            int row = Mathf.CeilToInt((float)(index / this.Column));
            int column = Mathf.CeilToInt((float)(index % this.Column));

            float x = (this._elementSize.x + SpacingX) * column + StartX;
            float y = -(this._elementSize.y + SpacingY) * row + StartY;

            return new Vector3(x, y, 0);
        }

        public void OnSetSubTitle(string title)
        {
            _subTitleField.gameObject.transform.parent.gameObject.SetActive(true);
            _subTitleField.text = title;
        }

        public void OnSetTitle(string title)
        {
            _titleTextField.gameObject.transform.parent.gameObject.SetActive(true);
            _titleTextField.text = title;
        }

        public void OnSetCount(string title)
        {
            _countTextField.text = title;
        }

        /// <summary>
        /// In each sort mode, a usable card comes before an unusable one. The IsUsable difference
        /// is weighted by 100, so it outweighs the grade, arena or level comparison. Among cards
        /// that match on usability, the lower value comes first.
        /// </summary>
        public void OnSortDisplay(SortType sortType)
        {
            _elements.Sort((x, y) => x.Id.CompareTo(y.Id));

            switch (sortType)
            {
                case SortType.Grade:
                    _elements.Sort((x, y) => (x.Info.Grade.CompareTo(y.Info.Grade) - x.Info.IsUsable.CompareTo(y.Info.IsUsable) * 100));
                    break;
                case SortType.Arena:
                    _elements.Sort((x, y) => x.Info.MinimumArena.CompareTo(y.Info.MinimumArena) - x.Info.IsUsable.CompareTo(y.Info.IsUsable) * 100);
                    break;
                case SortType.Level:
                    _elements.Sort((x, y) => x.Info.Level.CompareTo(y.Info.Level) - x.Info.IsUsable.CompareTo(y.Info.IsUsable) * 100);
                    break;
            }

            int displayCount = 0;

            // Inactive cards take no slot, so the active ones fill the grid without gaps.
            if (!this.isInit)
            {
                this.isInit = true;
                for (int i = 0; i < this._elements.Count; ++i)
                {
                    if (this._elements[i].gameObject.activeSelf)
                    {
                        this._elements[i].transform.localPosition = this.GetPosToIndex(displayCount);
                        displayCount++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this._elements.Count; ++i)
                {
                    if (this._elements[i].gameObject.activeSelf)
                    {
                        // Each active card slides to its new slot over 0.2 seconds with linear
                        // easing.
                        Sequence seq = DOTween.Sequence();
                        seq.Append(this._elements[i].transform.DOLocalMove(this.GetPosToIndex(displayCount), 0.2f).SetEase(Ease.Linear));

                        displayCount++;
                    }
                }
            }

            // The whole group hides when no card is active.
            this.gameObject.SetActive(!(displayCount == 0));

            // The height runs from the top to the bottom of the last occupied row, plus
            // ListButtomSpacing. For six cards 120 high, the last slot's y is -260, giving
            // 260+120+40 = 420.
            this._listSize.y = displayCount == 0 ? 0 : Mathf.Abs(this.GetPosToIndex(displayCount - 1).y) + _elementSize.y + ListButtomSpacing;
        }
    }
}
