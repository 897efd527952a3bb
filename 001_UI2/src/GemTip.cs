/*
 * Shows a tooltip with the account's gem limit and hides its own button while the tooltip is open;
 * the button comes back when the tooltip raises OnHide.
 */
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

public class GemTip : MonoBehaviour
{
    [SerializeField] private TipMessage _tipMessage;
    [SerializeField] private Button _button;
    
    private void Start()
    {
        _button.onClick.AddListener(OnShow);
        _tipMessage.OnHide.AddListener(OnHide);
    }

    public void OnShow()
    {
        var jewel = Common.StaticInfo.StaticInfoManager.Instance.GameLogicInfo.Limits.MaxJewel;
        var s = Localizing.Instance.GetValue("UI.Tooltip.AccountGem");
        // The localized text is a format template whose {0} receives the limit.
        var str = string.Format(s, jewel);
        _tipMessage.OnShow(str);

        _button.gameObject.SetActive(false);
    }

    private void OnHide()
    {
        _button.gameObject.SetActive(true);
    }
}
