/*
 * Builds a purchase confirmation popup from a bundled prefab. OnShow instantiates it and runs
 * Oninit, which clears the message, hides the item and button templates, and binds Close to the
 * close button, the blank backdrop and the back button stack. Callers then set the title and
 * message and clone item cells into the item grid and price buttons into the button grid. Close
 * raises OnCloseButtonClick and plays the hide sound, and OnReqestDestroy unregisters the back
 * handler before destroying the popup.
 */
using System;
using Common;
using Common.StaticInfo;
using Common.Types;
using Effect;
using UI2.Common;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class BuyMessageBox : PopupController
{
    [SerializeField]
    private GridLayoutGroup _itemGrid;

    [SerializeField]
    private GridLayoutGroup _buttonGrid;

    [SerializeField]
    private Text _messageField;

    [SerializeField]
    private Text _titleField;

    [SerializeField]
    private Button _closeButton;

    [SerializeField]
    private Button _blank;

    /// <summary>
    /// _item and _button are templates kept inactive. Every add clones one under its grid and
    /// activates the clone.
    /// </summary>
    [SerializeField]
    private GameObject _item;

    [SerializeField]
    private Button _button;

    /// <summary>
    /// Jewel, Elixir and Gold pick a count text color in OnAddItem; Cube and Unknown keep it white.
    /// </summary>
    public enum IconType
    {
        Jewel = 0,
        Elixir,
        Gold,
        Cube,
        Unknown
    }
    public Action OnCloseButtonClick;


    /// <summary>
    /// Runs once per popup from OnShow. The back button registration made here is removed only in
    /// OnReqestDestroy, so skipping that path leaves Close on the back stack.
    /// </summary>
    private void Oninit()
    {
        _messageField.text = string.Empty;
        _button.gameObject.SetActive(false);
        _item.SetActive(false);
        _closeButton.onClick.AddListener(Close);
        _blank.onClick.AddListener(Close);
        GameManager.Instance.BackButtonController.OnAddBack(Close);
    }


    public static BuyMessageBox OnShow()
    {
        var go = Instantiate(BundleManager.Load<GameObject>("ui2/common:BuyMessageBox"));
        var box = go.GetComponent<BuyMessageBox>();
        box.Oninit();
        return box;
    }

    public void OnSetMessage(string title, string message)
    {
        _titleField.text = title;
        _messageField.text = message;
    }


    /// <summary>
    /// iconPath names a sprite in the lobby atlas. The amount text takes the currency color, or
    /// white for types without one.
    /// </summary>
    public void OnAddItem(IconType icontype, string iconPath, int amount)
    {
        var color = new Color32(255, 255, 255, 255);
        switch (icontype)
        {
            case IconType.Jewel:
                color = UIStaticInfo.Instance.JEWEL_COLOR;
                break;
            case IconType.Elixir:
                color = UIStaticInfo.Instance.ELIXIR_COLOR;
                break;
            case IconType.Gold:
                color = UIStaticInfo.Instance.GOLD_COLOR;
                break;
            default:
                break;
        }

        var item = Instantiate(_item, _itemGrid.transform, false);
        var countField = item.transform.Find("Count").GetComponent<Text>();
        var iconField = item.transform.Find("Icon").GetComponent<Image>();

        iconField.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas(iconPath);
        countField.GetComponent<Text>().text = amount.ToString();
        countField.color = color;
        item.SetActive(true);
    }

    /// <summary>
    /// The sprite name is built from the grade's enum name after "LobbyAtlas_Cube_". Clicking the
    /// cell opens the cube tooltip with level 0, which makes it use the player's own orb level.
    /// </summary>
    public void OnAddCubeItem(Common.Types.ConsumeGrade cubeGrade, int amount)
    {
        var item = Instantiate(_item, _itemGrid.transform, false);
        var countField = item.transform.Find("Count").GetComponent<Text>();
        var iconField = item.transform.Find("Icon").GetComponent<Image>();
        var button = item.GetComponent<Button>();

        countField.GetComponent<Text>().text = amount.ToString();
        iconField.GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + cubeGrade.ToString());
        button.onClick.AddListener(() => CubeTooltip.Instance.OnShow(cubeGrade, 0));
        item.SetActive(true);
    }

    /// <summary>
    /// Elixir maps to the elixir icon and Cash to the gem icon. Any other type leaves the path
    /// empty, so the icon is hidden. The background is always tinted the same blue, and the
    /// returned Button lets the caller attach the purchase action.
    /// </summary>
    public Button AddButton(string price, PaymentType type)
    {
        var button = Instantiate(_button.gameObject, _buttonGrid.transform, false);
        string buyIconPath = string.Empty;

        switch (type)
        {
            case PaymentType.Elixir:
                buyIconPath = "LobbyAtlas_icon_elixir";
                break;
            case PaymentType.Cash:
                buyIconPath = "LobbyAtlas_icon_gem";
                break;
            case PaymentType.Unknown:
                break;
        }

        button.transform.Find("Price").GetComponent<Text>().text = price;
        button.transform.Find("Background").GetComponent<Image>().color = new Color32(0, 120, 255, 255);
        button.gameObject.SetActive(true);

        var buyIcon = button.transform.Find("Icon").GetComponent<Image>();

        if(buyIconPath == string.Empty)
        {
            buyIcon.gameObject.SetActive(false);
        }
        else
        {
            buyIcon.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas(buyIconPath);
        }
        
        return button.GetComponent<Button>();
    }

    /// <summary>
    /// Order matters: the caller's callback runs first, then the hide sound, then removal and
    /// destruction.
    /// </summary>
    public void Close()
    {
        if(OnCloseButtonClick != null)
        {
            OnCloseButtonClick();
        }

        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CommonPopupHideSfxPath);
        OnReqestDestroy();
    }

    /// <summary>
    /// Public so callers can tear the popup down without raising OnCloseButtonClick or playing the
    /// sound.
    /// </summary>
    public void OnReqestDestroy()
    {
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);

        Destroy(this.gameObject);
    }
}
