using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the description of a skill's cast type through a tip message, hiding the trigger button
/// while the tip is open and restoring it when the tip hides.
/// </summary>
public class SkillTooltipCastTypeTip : MonoBehaviour
{
    [SerializeField]
    private TipMessage _tipMessage;

    [SerializeField]
    private Button _button;

    private string _message;

    public void OnSetMessage(string message)
    {
        _message = message;
    }

    void Start()
    {
        _button.onClick.AddListener(OnShow);
        _tipMessage.OnHide.AddListener(OnHide);
    }

    public void OnShow()
    {
        _tipMessage.OnShow(_message);
        _button.gameObject.SetActive(false);
    }

    void OnHide()
    {
        _button.gameObject.SetActive(true);
    }
}
