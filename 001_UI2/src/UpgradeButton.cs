/*
 * Drives a gold cost button: OnSetCost shows it with a price, and OnSetDisable greys its
 * background and text, swaps in a grey gold-icon sprite from the card atlas and stops its
 * Animator.
 */
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    [SerializeField] public Text _costField;
    [SerializeField] public Text _titleField;
    [SerializeField] public Image _background;
    [SerializeField] public Image _goldIcon;
    [SerializeField] public Animator _animation;

    public void OnSetDisable()
    {
        _background.color = new Color32(80, 80, 80, 255);
        _costField.color = new Color32(149, 149, 149, 255);
        _titleField.color = new Color32(149, 149, 149, 255);
        _goldIcon.sprite = LoadAllSprite.Instance.GetCardAtlas("CardAtlas_icon_gold_gray");
        // Disabling the Animator keeps it from overriding the grey colours.
        _animation.enabled = false;
    }

    public void OnSetCost(int cost)
    {
        // Setting a cost also makes the button visible.
        gameObject.SetActive(true);
        _costField.text = cost.ToString();
    }

    public void OnSetAble()
    {
    }
}
