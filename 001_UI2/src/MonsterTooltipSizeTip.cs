/*
 * Info button for a monster's size type. OnSetMessage picks the localized description for Large,
 * Medium or Small. Pressing the button shows that message through the TipMessage and hides the
 * button, and the tip's hide event shows the button again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common.Types;
using UI2.Common;

public class MonsterTooltipSizeTip : MonoBehaviour
{
    [SerializeField]
    private TipMessage _tipMessage;

    [SerializeField]
    private Button _button;

    private string _message;

    /// <summary>
    /// Any other size type leaves the previous message unchanged.
    /// </summary>
    public void OnSetMessage(SizeType type)
    {
        switch (type)
        {
            case SizeType.Large:
                _message = Localizing.Instance.GetValue("UI.Tooltip.Monster.SizeType.Large.Desc");
                break;
            case SizeType.Medium:
                _message = Localizing.Instance.GetValue("UI.Tooltip.Monster.SizeType.Medium.Desc");
                break;
            case SizeType.Small:
                _message = Localizing.Instance.GetValue("UI.Tooltip.Monster.SizeType.Small.Desc");
                break;
                
        }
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
