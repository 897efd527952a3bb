/*
 * Gives each popup canvas a sorting order from a shared counter in the lobby model. Waking
 * increments the counter and takes the new value, and destroying decrements it, so later popups
 * draw above earlier ones.
 */
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 여러 팝업 및 메세지 박스 오더 순서를 결정.
/// </summary>
public class PopupController : MonoBehaviour
{
    

    private void Awake()
    {
        var canvasScaler = GetComponent<CanvasScaler>();
        if (canvasScaler != null)
        {
            canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        }
        OnSetOrder();
    }

    private void OnDestroy()
    {

        Debug.Log("Destroy Popup "+name);
        LobbyModel.Instance.PopupOrder--;
    }


    protected void OnSetOrder()
    {

        var canvas = GetComponent<Canvas>();

        LobbyModel.Instance.PopupOrder++;

        if (canvas != null)
        {
            canvas.sortingOrder = LobbyModel.Instance.PopupOrder;
        }

    }

    /// <summary>
    /// Uses a fixed order of 999, which draws above any popup whose counter value is lower.
    /// </summary>
    public void FloatOnTop()
    {
        var canvas = GetComponent<Canvas>();

        if (canvas != null)
        {
            canvas.sortingOrder = 999;
        }
    }
}
